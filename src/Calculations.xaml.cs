/*
 * Builds the calculations screen: a year picker lists recent years, and picking one asks the bound
 * view model to update its results. Two buttons open the incremental-costs and SIFL detail routes.
 */
using ObleVel.Models;
using CsvHelper;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Media;
using Microsoft.Extensions.Logging;

namespace ObleVel;

public partial class Calculations : ContentPage
{
    public Calculations()
    {
        InitializeComponent();
        // With current year Y, Range(Y-4, 5) yields Y-4 through Y; reversing puts Y first, giving
        // five years newest to oldest.
        YearPicker.ItemsSource = Enumerable.Range(DateTime.Now.Year - 4, 5).Reverse().Select(year => year.ToString()).ToList();
        BindingContext = new ViewModels.CalculationsViewModel();
    }

    /// <summary>
    /// The cast assumes BindingContext is still the CalculationsViewModel set in the constructor.
    /// </summary>
    void OnYearPicked(object sender, EventArgs e) => ((ViewModels.CalculationsViewModel)BindingContext).UpdateResults.Execute(null);

    public async void Button_Clicked_IncrementalCosts(Object sender, EventArgs e)
    {
        await Shell.Current.GoToAsync(nameof(Views.SECIncrementalCostsPage));
    }

    public async void Button_Clicked_Show_SIFL_Details(Object sender, EventArgs e)
    {
        await Shell.Current.GoToAsync(nameof(Views.SIFLDetailsPage));
    }
}
