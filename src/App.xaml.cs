using Newtonsoft.Json;
using ObleVel.Helpers;
using ObleVel.Models;
using ObleVel.ViewModels;

namespace ObleVel
{
    public partial class App 
    {
        /// <summary>
        /// In seconds; at 150 a request may wait two and a half minutes before HttpClient gives up
        /// with a timeout.
        /// </summary>
        private const int _requestTimeoutInSeconds = 150;
        /// <summary>
        /// One static client is shared by the whole app; its Timeout can only be set before the
        /// first request is sent, so change it here and not at the call site.
        /// </summary>
        public static readonly HttpClient client = new()
        {
            Timeout = TimeSpan.FromSeconds(_requestTimeoutInSeconds)
        };
	}
	
    /// <summary>
    /// Holds a version string that can be written but never read back, because only a setter is
    /// declared.
    /// </summary>
    public class VersionNumber
    {
        string currentVersionNumber;

		public string CurrentVersionNumber
		{
			set
			{
				currentVersionNumber = value;
			}
		}
    }

    public partial class App : Application
	{
		/// <summary>
		/// InitializeComponent loads App.xaml, which merges Colors.xaml and then Styles.xaml, so
		/// styles can refer to color keys defined before them.
		/// </summary>
		public App()
		{
			InitializeComponent();
			MainPage = new AppShell();
		}

		/// <summary>The running app.</summary>
		public static App Instance => (App)Current;

		/// <summary>The signed-in user's data, read from its file when the app starts.</summary>
		public static LocalUserData LocalStorage { get; } = ReadUserData();

		static LocalUserData ReadUserData()
		{
			var data = new LocalUserData();
			data.GetUserDataFromFile();
			return data;
		}

		/// <summary>Stores the subscription state and lets the app be configured when it is "Allow".</summary>
		public Task<bool> PaidStatus(LoginSuccess status)
		{
			LocalStorage.SubStart = status.SubStart ?? LocalStorage.SubStart;
			LocalStorage.Plan = status.Plan ?? LocalStorage.Plan;
			return PaidStatus(status.SubStatus);
		}

		public Task<bool> PaidStatus(string subStatus)
		{
			LocalStorage.SubStatus = subStatus;
			LocalStorage.SaveUserDataToFile();
			BaseViewModel.canConfigure = subStatus == "Allow";
			return Task.FromResult(BaseViewModel.canConfigure);
		}

		/// <summary>Signs in at the account service with the stored credentials.</summary>
		public Task<bool> WebTrackingLogin() => CheckWithWebtrackingAccount(LocalStorage.Email, LocalStorage.Password);

		/// <summary>
		/// Signs in at the account service; on success stores the credentials, the names and the app
		/// API's token for the user.
		/// </summary>
		public async Task<bool> CheckWithWebtrackingAccount(string email, string password)
		{
			try
			{
				var values = new Dictionary<string, string> { ["id"] = email, ["password"] = password, ["prog"] = "ObleVel" };
				string uriString = Constants.AccountServiceUrl + "api_account_webtracking_login.php?username=" + Uri.EscapeDataString(email ?? "") + "&appname=ObleVel";
				var response = await client.PostAsync(uriString, new FormUrlEncodedContent(values));
				if (response.StatusCode != System.Net.HttpStatusCode.OK)
					return false;
				var login = JsonConvert.DeserializeObject<LoginSuccess>(await response.Content.ReadAsStringAsync());
				if (login?.Login != "SUCCESS")
					return false;

				LocalStorage.Email = email;
				LocalStorage.Password = password;
				LocalStorage.FirstName = login.FirstName;
				LocalStorage.LastName = login.LastName;
				LocalStorage.SaveUserDataToFile();
				await SecureStorage.Default.SetAsync(Constants.USERNAME, email);
				await SecureStorage.Default.SetAsync(Constants.TOKEN_SETTING, login.Token ?? "");
				Preferences.Set("Key", Constants.TOKEN_SETTING);
				return true;
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.WriteLine("Sign-in failed: " + e.Message);
				return false;
			}
		}
    }
}
