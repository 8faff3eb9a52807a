/*
 * Checks the heights CalculationsViewModel gives its three result lists: two calculation rows,
 * three SIFL rows and one Section 274 row must yield 129, 285 and 81.5.
 */
using System.Collections.ObjectModel;
using ObleVel.Models;
using ObleVel.ViewModels;

namespace ObleVel.Tests;

[Collection("app")]
public class BuildTests(AppFixture app)
{
    [Fact]
    public void EachResultListSetsItsHeightFromItsOwnRowFigureAndCount()
    {
        var model = app.Run(() => new CalculationsViewModel());
        // The lists are assigned through app.Run so the setters run on the app's main thread.
        app.Run(() =>
        {
            model.CalculationResultsList = new ObservableCollection<CalculationResults> { new(), new() };
            model.SIFLResultsList = new ObservableCollection<SIFLAmounts> { new(), new(), new() };
            model.Section274ResultsList = new ObservableCollection<Section274Amount> { new() };
        });

        Assert.Equal("129", model.HeightRequestCollection1);
        Assert.Equal("285", model.HeightRequestCollection2);
        Assert.Equal("81.5", model.HeightRequestCollection3);
    }
}
