/*
 * Loads the layout bound to a new SignUpViewModel.
 */
using ObleVel.ViewModels;

namespace ObleVel.Views;

public partial class SignUpPage : ContentPage
{
	public SignUpPage()
	{
		InitializeComponent();
		BindingContext = new SignUpViewModel();
	}
}
