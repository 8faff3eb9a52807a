/*
 * Binds a new card payment view model and subscribes to one message per Outcomes key. Each
 * subscription shows that key's text in a Card Payment alert on the main thread, because the
 * sender's thread is not known.
 */
using ObleVel.ViewModels;

namespace ObleVel.Views;

public partial class PurchaseSubscriptionDirectPage : ContentPage
{
	// What the page says for each outcome that the view model sends.
	static readonly Dictionary<string, string> Outcomes = new()
	{
		["PurchaseSubscriptionDirectOn"] = "Please check the card number, the expiry month and year, and the CVC.",
		["PurchaseStripeNoResponse"] = "The payment service did not accept the payment. Please try again later.",
		["PurchaseStripeLate"] = "Your card was declined. No payment was taken.",
		["PurchaseStripeOn"] = "Thank you, your subscription payment was received."
	};

	public PurchaseSubscriptionDirectPage()
	{
		InitializeComponent();
		BindingContext = new PurchaseSubscriptionDirectViewModel();
		// foreach gives each pass its own outcome, so every handler shows its own text.
		foreach (var outcome in Outcomes)
			MessagingCenter.Subscribe<PurchaseSubscriptionDirectViewModel>(this, outcome.Key,
				_ => MainThread.BeginInvokeOnMainThread(async () => await DisplayAlert("Card Payment", outcome.Value, "OK")));
	}
}
