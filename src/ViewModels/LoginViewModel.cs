using ObleVel.Models;
using Microsoft.Maui.Controls;

namespace ObleVel.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        /// <summary>
        /// Static, so one value is shared by every LoginViewModel instance and lasts beyond any
        /// single page.
        /// </summary>
        public static bool LoggedIn;
        private LoginSuccess globalLS;
        public Command LoginCommand{get;}
        public Command SignUpCommand{get;}
        public Command LostPasswordCommand{get;}
        private readonly Command login;
        private readonly Command signUp;
        private readonly Command lostPassword;
        private readonly Command saveLoginCredentials;
        public Command SaveLoginCredentialsCommand{get;}
        public LoginViewModel()
        { }

        private bool isToggled;
        /// <summary>
        /// Setter only: a binding can write the toggle state here but cannot read it back.
        /// </summary>
        public bool IsToggled { set
        {
            isToggled = value;
        } }

        private bool emailValid;
        public bool EmailValid
        {
            set
            {
                emailValid = value;
            }
        }

        private void OnSaveCredentials()
        { }
        private async void OnLostPassword()
        { }
        /// <summary>
        /// Async void like the other handlers, so callers cannot await it or catch its exceptions.
        /// </summary>
        private async void OnLoginClicked(object obj)
        { }

        /// <summary>
        /// Each view model instance gets its own User, created with the instance.
        /// </summary>
        private User user = new User();
        public string Email
        {
            set
            {
            }
        }
        public string Password
        {
            set
            {
            }
        }

        public async void NavigateSignUp()
        { }

    }
}
