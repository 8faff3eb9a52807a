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
    /// These are async void, so no caller can await them, and an exception thrown after an await
    /// reaches no caller.
    /// </summary>
    private async void ShowFAQ()
    { }
    private async void ShowUserManual()
    { }
    private async void ShowLearningCenter()
    { }
    public HelpViewModel()
    { }
}
