using ObleVel.Models;
using CommunityToolkit.Maui.Core.Extensions;
using static System.Environment;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;

namespace ObleVel;

public partial class Account : ContentPage
{
	/// <summary>
	/// The page's layout and named controls come from Account.xaml through InitializeComponent.
	/// </summary>
	public Account()
	{
		InitializeComponent();
	}
}
