using ObleVel.ViewModels;

namespace ObleVel;

public partial class LoginPage : ContentPage
{
	public LoginPage()
	{
		InitializeComponent();
		BindingContext = new LoginViewModel();
	}

	void EnableButtonsEmail(object sender, TextChangedEventArgs e) => EnableButtons(sender, e);

	/// <summary>The Log In button is enabled once both fields hold text.</summary>
	void EnableButtons(object sender, TextChangedEventArgs e) =>
		loginButton.IsEnabled = !string.IsNullOrEmpty(email.Text) && !string.IsNullOrEmpty(password.Text);
}
