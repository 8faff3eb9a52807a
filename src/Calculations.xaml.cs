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
    }

    public void Button_Clicked_IncrementalCosts(Object sender, EventArgs e)
    {

    }

    /// <summary>
    /// The SIFL button's Clicked attribute in the XAML names this handler, so renaming it breaks
    /// that wiring.
    /// </summary>
    public void Button_Clicked_Show_SIFL_Details(Object sender, EventArgs e)
    {

    }
}
