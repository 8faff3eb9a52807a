/*
 * Tests the start screen: its welcome text, the screens its buttons open with back navigation, and
 * the BackgroundColorTo color tween on the home page's CounterBtn. Controls are created, changed
 * and tweened inside app.Run, on the app's thread, while the test thread waits on the returned
 * tasks. The tween test checks that a second tween on the same button stops the first one and that
 * a button with no color set still reaches the target color.
 */
namespace ObleVel.Tests;

[Collection("app")]
#pragma warning disable xUnit1031 // the tweens run on the app's own main thread, not the test's
public class StartTests(AppFixture app)
{
    [Fact]
    public void StartShowsHomeWithItsWelcome()
    {
        app.Home();

        Assert.Contains("Welcome to LormeVia!", app.Page);
        Assert.Contains("[button Get Started]", app.Page);
    }

    [Theory]
    [InlineData("Get Started", "== Account ==")]
    [InlineData("Add Aircraft", "== Your Aircraft ==")]
    [InlineData("Calculations", "== Calculations ==")]
    [InlineData("Help", "== Help ==")]
    public void EachHomeButtonOpensItsScreenAndBackReturns(string button, string screen)
    {
        app.Home();

        app.Type("tap " + button);
        // The dialog is dismissed so the page text starts with the screen's heading.
        app.DismissDialogs();
        Assert.StartsWith(screen, app.Page);
        Assert.StartsWith("== LormeVia ==", app.Type("back"));
    }

    [Fact]
    public void ColorTweenReachesItsTargetAndASecondCallStopsTheFirst()
    {
        app.Home();
        var button = app.Run(() => (Button)((ContentPage)app.Screen.CurrentPage).FindByName("CounterBtn"));
        Task<bool> first = null, second = null;

        app.Run(() =>
        {
            button.BackgroundColor = Colors.Black;
            // The long 2000 ms length keeps the first tween running when the second call starts.
            first = (Task<bool>)button.BackgroundColorTo(Colors.Red, length: 2000);
        });
        app.Run(() => second = (Task<bool>)button.BackgroundColorTo(Colors.White, length: 100));

        // Each task completes with whether its tween was stopped before its end.
        Assert.True(first.Wait(5000) && first.Result, "the first tween was not stopped");
        Assert.True(second.Wait(5000) && !second.Result, "the second tween did not run to its end");
        // The button ends white because the second tween runs to its end after the first is
        // stopped.
        Assert.Equal(Colors.White, app.Run(() => button.BackgroundColor));

        // A color never set starts the tween from transparent.
        Task<bool> third = null;
        app.Run(() =>
        {
            button.BackgroundColor = null;
            third = (Task<bool>)button.BackgroundColorTo(Colors.Red, length: 100);
        });
        Assert.True(third.Wait(5000) && !third.Result, "the tween from no color did not run to its end");
        Assert.Equal(Colors.Red, app.Run(() => button.BackgroundColor));
    }
}
