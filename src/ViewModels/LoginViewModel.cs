/*
 * Backs the login screen by binding Email and Password to a private User and checking them through
 * App against the web account. On success it sets the static LoggedIn flag, saves or forgets the
 * credentials according to Remember me, runs the subscription check off the UI thread, and
 * navigates back. The constructor builds the commands and then prefills the fields from secure
 * storage without waiting. Lost Password posts the email to the account service and shows the
 * temporary password it returns.
 */
using ObleVel.Models;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;

namespace ObleVel.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        /// <summary>
        /// Static, so every instance shares it; here only a successful login sets it, and nothing
        /// clears it.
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
        {
            LoginCommand = login = new Command(OnLoginClicked);
            SignUpCommand = signUp = new Command(NavigateSignUp);
            LostPasswordCommand = lostPassword = new Command(OnLostPassword);
            SaveLoginCredentialsCommand = saveLoginCredentials = new Command(OnSaveCredentials);
            // FillCredentials is async void, so the constructor returns before the fields are
            // filled; the property setters raise change notifications once the reads finish.
            FillCredentials();
        }

        /// <summary>Fills the credentials that Remember me kept, or that Sign Up handed over.</summary>
        private async void FillCredentials()
        {
            Email = await SecureStorage.Default.GetAsync("Email");
            Password = await SecureStorage.Default.GetAsync("Password");
            // Reads user.Email, which the Email setter just assigned. If Sign Up stored an email
            // while Remember me was off, the fields fill but the toggle stays off.
            IsToggled = !string.IsNullOrEmpty(user.Email) && Preferences.Get("RememberMe", false);
        }

        private bool isToggled;
        /// <summary>
        /// Remember me: whether Log In keeps the credentials for next time.
        /// </summary>
        public bool IsToggled { get => isToggled; set
        {
            isToggled = value;
            OnPropertyChanged();
        } }

        private bool emailValid;
        public bool EmailValid
        {
            set
            {
                emailValid = value;
            }
        }

        /// <summary>Keeps the credentials in secure storage when Remember me is on, else forgets them.</summary>
        private async void OnSaveCredentials()
        {
            // The preference is written in both branches, so FillCredentials sees the latest
            // choice on the next start.
            Preferences.Set("RememberMe", isToggled);
            if (isToggled)
            {
                // A null value is stored as "", so a later IsNullOrEmpty check treats it like no
                // saved email.
                await SecureStorage.Default.SetAsync("Email", user.Email ?? "");
                await SecureStorage.Default.SetAsync("Password", user.Password ?? "");
            }
            else
            {
                SecureStorage.Default.Remove("Email");
                SecureStorage.Default.Remove("Password");
            }
        }

        /// <summary>Asks the account service to reset the password of the email and shows its answer.</summary>
        private async void OnLostPassword()
        {
            try
            {
                using HttpClient client = new HttpClient();
                // Escaping keeps characters such as + or & intact in the query. A null email is
                // sent as an empty username.
                var response = await client.PostAsync(Constants.AccountServiceUrl + "api_password_reset.php?username=" + Uri.EscapeDataString(user.Email ?? ""), null);
                var reset = Newtonsoft.Json.JsonConvert.DeserializeObject<PasswordReset>(await response.Content.ReadAsStringAsync());
                // Any reply other than exactly "Success", including a body that deserializes to
                // null, is reported as an unknown account. Network and parse errors go to the
                // catch block instead.
                string message = reset?.SuccessFail == "Success"
                    ? "Your temporary password is " + reset.TempPassword + ". Log in with it and change it."
                    : "No account is registered for this email.";
                await Shell.Current.DisplayAlert("Lost Password", message, "OK");
            }
            catch (Exception e)
            {
                await Shell.Current.DisplayAlert("Lost Password", "The password could not be reset: " + e.Message, "OK");
            }
        }
        private async void OnLoginClicked(object obj)
        {
            var credentials = new LoginCredentials { Email = user.Email, Password = user.Password };
            // A failed check returns early, so nothing is stored and LoggedIn stays unchanged.
            if (!await ((App)Application.Current).CheckWithWebtrackingAccount(credentials.Email, credentials.Password))
            {
                await Shell.Current.DisplayAlert("Log In", "Login failed. Please check your email and password then try again.", "OK");
                return;
            }

            LoggedIn = true;
            globalLS = new LoginSuccess { Login = "SUCCESS", Email = credentials.Email, SubStatus = App.LocalStorage.SubStatus, SubStart = App.LocalStorage.SubStart };
            // Execute starts the async void save without awaiting it, so the storage writes can
            // still be running when the subscription check begins.
            saveLoginCredentials.Execute(null);
            // Task.Run moves the check off the UI thread, and navigation waits until it finishes.
            await Task.Run(() => new CheckSubscription().SubscriptionCheck(globalLS, credentials.Email, credentials.Password, Constants.SubscriptionId));
            // ".." pops back to the page that opened the login page.
            await Shell.Current.GoToAsync("..");
        }

        private User user = new User();
        public string Email
        {
            get => user.Email;
            set
            {
                user.Email = value;
                OnPropertyChanged();
            }
        }
        public string Password
        {
            get => user.Password;
            set
            {
                user.Password = value;
                OnPropertyChanged();
            }
        }

        public async void NavigateSignUp()
        {
            await Shell.Current.GoToAsync("SignUpPage");
        }

    }
}
