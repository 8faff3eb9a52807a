/*
 * Binds a new SECIncrementalCostsViewModel and runs its UpdateResults command every time the page
 * appears.
 */
using ObleVel.ViewModels;

namespace ObleVel.Views;

public partial class SECIncrementalCostsPage : ContentPage
{
	public SECIncrementalCostsPage()
	{
		InitializeComponent();
		BindingContext = new SECIncrementalCostsViewModel();
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
		((SECIncrementalCostsViewModel)BindingContext).UpdateResults.Execute(null);
	}
}
