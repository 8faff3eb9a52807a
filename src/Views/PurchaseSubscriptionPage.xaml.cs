/*
 * Binds one PurchaseSubscriptionViewModel for the page's life and calls its Appearing each time
 * the page shows.
 */
using ObleVel.ViewModels;

namespace ObleVel.Views;

public partial class PurchaseSubscriptionPage : ContentPage
{
	readonly PurchaseSubscriptionViewModel viewModel = new PurchaseSubscriptionViewModel();

	public PurchaseSubscriptionPage()
	{
		InitializeComponent();
		BindingContext = viewModel;
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
		viewModel.Appearing();
	}
}
