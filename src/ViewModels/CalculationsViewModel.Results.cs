using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using Newtonsoft.Json;
using ObleVel.Models;

namespace ObleVel.ViewModels
{
    public partial class CalculationsViewModel
    {
        /// <summary>The height of a collection of count rows of perRow each, as text.</summary>
        static string DisplayAmount(double perRow, int count) => (perRow * count).ToString(CultureInfo.InvariantCulture);

        /// <summary>Asks the app API for the three result lists of the year picked.</summary>
        async void UpdateResultsAsync()
        {
        }
    }
}
