/*
 * Binds the page to the injected view model, fills the year and Flights/Passengers pickers, and
 * reloads the logs each time the page appears.
 */
using ObleVel.Services;
using ObleVel.ViewModels;

namespace ObleVel;

public partial class EmailLogs : ContentPage
{
	public EmailLogs(EmailLogsViewModel emailLogsViewModel)
	{
		InitializeComponent();
		BindingContext = emailLogsViewModel;
		// Lists the five years ending with the current one, newest first.
		YearPicker.ItemsSource = Enumerable.Range(DateTime.Now.Year - 4, 5).Reverse().Select(year => year.ToString()).ToList();
		FlightsOrPassengersPicker.ItemsSource = new[] { "Flights", "Passengers" };
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
		(BindingContext as EmailLogsViewModel)?.LoadLogs();
	}
}
