using ObleVel.Models;
using System.Net.Mail;


#if ANDROID
using Android.Content;

#endif

namespace ObleVel;

public partial class ContactUs : ContentPage
{
    public ContactUs()
    {
        InitializeComponent();
    }

    public void SendSms(Object sender, EventArgs e)
    {
       

    }

    public void SendEmail(Object sender, EventArgs e)
    {
      
    }
}
