/*
 * iOS application delegate that builds the app by calling MauiProgram.CreateMauiApp.
 */
using Foundation;

namespace ObleVel;

[Register("AppDelegate")]
public class AppDelegate : MauiUIApplicationDelegate
{
    /// <summary>
    /// MAUI calls this override when it needs the app instance.
    /// </summary>
    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
