/*
 * Only loads the page's XAML layout; the code sets no binding context.
 */
namespace ObleVel.Views;

public partial class MaintenancePage : ContentPage
{
	public MaintenancePage()
	{
		InitializeComponent();
	}
}
