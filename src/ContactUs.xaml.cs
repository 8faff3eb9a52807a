using ObleVel.Models;
using System.Net.Mail;
using Microsoft.Maui.ApplicationModel.Communication;


#if ANDROID
using Android.Content;

#endif

namespace ObleVel;

public partial class ContactUs : ContentPage
{
    public ContactUs()
    {
        InitializeComponent();
        BindingContext = new ViewModels.HelpViewModel();
    }

    /// <summary>Composes a text message to the number that the button holds.</summary>
    public async void SendSms(Object sender, EventArgs e)
    {
        string number = (sender as Button)?.CommandParameter?.ToString();
        await Sms.Default.ComposeAsync(new SmsMessage("Hello, I have a question about LormeVia.", number));
    }

    /// <summary>Composes an email to the app's support address asking for the FAQ.</summary>
    public async void SendEmail(Object sender, EventArgs e)
    {
        await Email.Default.ComposeAsync(new EmailMessage("LormeVia FAQ", "Please send me the LormeVia FAQ.", Constants.SupportEmail));
    }
}
