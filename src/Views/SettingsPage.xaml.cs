/*
 * Keeps one SettingsViewModel bound for the page's life and awaits its
 * GetCountRepositioningSettingCommand each time the page appears.
 */
using ObleVel.ViewModels;

namespace ObleVel.Views;

public partial class SettingsPage : ContentPage
{
	readonly SettingsViewModel viewModel = new SettingsViewModel();

	public SettingsPage()
	{
		InitializeComponent();
		BindingContext = viewModel;
	}

	protected override async void OnAppearing()
	{
		base.OnAppearing();
		await viewModel.GetCountRepositioningSettingCommand.ExecuteAsync(null);
	}
}
