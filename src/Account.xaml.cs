/*
 * Hosts the account screen, whose single view model is created with the page and bound as its
 * context.
 */
using ObleVel.Models;
using CommunityToolkit.Maui.Core.Extensions;
using static System.Environment;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;

namespace ObleVel;

public partial class Account : ContentPage
{
	readonly ViewModels.AccountViewModel viewModel = new ViewModels.AccountViewModel();

	public Account()
	{
		InitializeComponent();
		BindingContext = viewModel;
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
		// Runs on every appearance, so the shown name is refreshed when returning from settings or
		// login.
		viewModel.SetNameCommand.Execute(null);
	}

	async void OnSettingsClicked(object sender, EventArgs e) => await Shell.Current.GoToAsync(nameof(Views.SettingsPage));
}
