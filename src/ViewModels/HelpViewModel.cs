/*
 * Exposes three bindable commands, each opening a fixed help web page from Constants in the
 * platform's preferred browser.
 */
using Microsoft.Maui.Controls;

namespace ObleVel.ViewModels;

public class HelpViewModel : BaseViewModel
{
    private readonly Command showFAQ;
    public Command ShowFAQCommand{get;}
    public Command ShowUserManualCommand{get;}
    private readonly Command showUserManual;
    private readonly Command showLearningCenter;
    public Command ShowLearningCenterCommand{get;}
    /// <summary>
    /// These handlers are async void, so the command returns as soon as the browser launch starts,
    /// and nothing awaits the result.
    /// </summary>
    private async void ShowFAQ()
    {
        await Browser.OpenAsync(Constants.FAQUrl, BrowserLaunchMode.SystemPreferred);
    }
    private async void ShowUserManual()
    {
        await Browser.OpenAsync(Constants.UserManualUrl, BrowserLaunchMode.SystemPreferred);
    }
    private async void ShowLearningCenter()
    {
        await Browser.OpenAsync(Constants.LearningCenterUrl, BrowserLaunchMode.SystemPreferred);
    }
    public HelpViewModel()
    {
        // Each command is kept both in a private field and in the public property the view binds
        // to.
        ShowFAQCommand = showFAQ = new Command(ShowFAQ);
        ShowUserManualCommand = showUserManual = new Command(ShowUserManual);
        ShowLearningCenterCommand = showLearningCenter = new Command(ShowLearningCenter);
    }
}
