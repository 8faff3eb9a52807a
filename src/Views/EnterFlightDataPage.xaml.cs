using ObleVel.Models;
using ObleVel.ViewModels;

namespace ObleVel.Views;

public partial class EnterFlightDataPage : ContentPage
{
	readonly EnterFlightDataViewModel viewModel = new EnterFlightDataViewModel();

	public EnterFlightDataPage()
	{
		InitializeComponent();
		BindingContext = viewModel;
		MessagingCenter.Subscribe<EnterFlightDataViewModel, InputValidationException>(this, "InputValidationFailed",
			(_, error) => MainThread.BeginInvokeOnMainThread(async () => await DisplayAlert("Flight Entry", error.Message, "OK")));
	}

	protected override async void OnAppearing()
	{
		base.OnAppearing();
		await viewModel.LoadDataAsync();
	}

	async void OnPassengersClicked(object sender, EventArgs e) => await Navigation.PushModalAsync(new PassengersPage());
}
