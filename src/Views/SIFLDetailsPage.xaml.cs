/*
 * Binds a new SIFLDetailsMainViewModel and runs its UpdateResults command every time the page
 * appears.
 */
using ObleVel.ViewModels;

namespace ObleVel.Views;

public partial class SIFLDetailsPage : ContentPage
{
	public SIFLDetailsPage()
	{
		InitializeComponent();
		BindingContext = new SIFLDetailsMainViewModel();
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
		((SIFLDetailsMainViewModel)BindingContext).UpdateResults.Execute(null);
	}
}
