/*
 * Shows the aircraft entry screen, bound to a view model that its constructor creates.
 */
using ObleVel.Models;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.Storage;

namespace ObleVel;

public partial class AddEditAircraft : ContentPage
{
	public AddEditAircraft()
	{
		InitializeComponent();
		BindingContext = new ViewModels.AddEditAircraftViewModel();
	}
}
