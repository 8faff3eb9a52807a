using ObleVel.Services;
using ObleVel.ViewModels;

namespace ObleVel;

public partial class EmailLogs : ContentPage
{
	public EmailLogs(EmailLogsViewModel emailLogsViewModel)
	{
		InitializeComponent();
		// The view model comes in through the constructor, so the page gets whatever instance the
		// DI container registers.
		BindingContext = emailLogsViewModel;
	}
}
