using System.Diagnostics;
using ObleVel.Helpers;
using ObleVel.Models;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json.Linq;
using CheckSubscription = ObleVel.CheckSubscription;
#if WINDOWS
using System.Net.Http.Headers;
#else
using Plugin.InAppBilling;
#endif
namespace ObleVel.ViewModels;

public class AccountViewModel : BaseViewModel
{
    const string productId = "FuelTaxMonthlySubscription";

    public Command ShowPrivacyPolicyCommand { get; }
    public Command ShowTermsConditionsCommand { get; }
    public Command ShowHelpCommand { get; }
    public Command ChangePasswordCommand { get; }
    public Command SubscriptionRestoreCommand { get; }

    public Command PurchaseSubscriptionCommand { get; set; }
    public Command SubscriptionCheckCommand { get; set; }
    public Command DeleteAccountCommand { get; set; }
    public Command SetNameCommand { get; set; }
    string Password;

    public AccountViewModel()
    {
        SetNameCommand = new Command(OnSetName);
        SubscriptionCheckCommand = new Command(OnSubscriptionCheck);
        ShowPrivacyPolicyCommand = new Command(OnShowPrivacyPolicy);
        ShowTermsConditionsCommand = new Command(OnShowTermsConditions);
        ShowHelpCommand = new Command(OnShowHelp);
        ChangePasswordCommand = new Command(OnChangePassword);
        PurchaseSubscriptionCommand = new Command(OnPurchaseSubscription);
        SubscriptionRestoreCommand = new Command(OnSubscriptionRestore);
        DeleteAccountCommand = new Command(OnDeleteAccount);
    }

    private string firstName;
    private string lastName;
    private string versionNumber;
    private string email;
    private string subscriptionStart;

    public string FirstName
    {
        get => firstName;
        set
        {
            firstName = value;
            OnPropertyChanged(nameof(FirstName));
        }
    }

    public string LastName
    {
        get => lastName;
        set
        {
            lastName = value;
            OnPropertyChanged(nameof(LastName));
        }
    }

    public string VersionNumber
    {
        set
        {
            versionNumber = value;
            OnPropertyChanged(nameof(VersionNumber));
        }
    }

    public string Email
    {
        get => email;
        set
        {
            email = value;
            OnPropertyChanged(nameof(Email));
        }
    }

    public string SubscriptionStart
    {
        set
        {
            subscriptionStart = value;
            OnPropertyChanged(nameof(SubscriptionStart));
        }
    }

    /// <summary>Active or Inactive, as the stored subscription state says.</summary>
    public string SubscriptionStatus => App.LocalStorage.SubStatus == "Allow" ? "Active" : "Inactive";

    //Command: Load Name
    async void OnSetName()
    {
        Email = App.LocalStorage.Email;
        OnPropertyChanged(nameof(SubscriptionStatus));
        if (App.LocalStorage.FirstName != null)
        {
            FirstName = App.LocalStorage.FirstName;
            LastName = App.LocalStorage.LastName;
        }
        else
        {
            (Application.Current.MainPage as AppShell).ShowLoading(true);
            var task = ((App)Application.Current).WebTrackingLogin();

            if (await task == true)
            {
                FirstName = App.LocalStorage.FirstName;
                LastName = App.LocalStorage.LastName;
                (Application.Current.MainPage as AppShell).ShowLoading(false);
            }
            else
            {
                Application.Current.MainPage.DisplayAlert("Warning", "Failed to login. Please check your email and password then try again.", "OK", "Cancel").ContinueWith((task) =>
                {
                    //Close Loading Spinner
                    (Application.Current.MainPage as AppShell).ShowLoading(false);
                });
            }
        }
    }

    void OnNameGet()
    {
#if WINDOWS
			if (  App.LocalStorage.FirstName != null)
			{
				FirstName = App.LocalStorage.FirstName;
				LastName = App.LocalStorage.LastName;
				if (FirstName == "" || FirstName == null)
				{
					OnSetName();
				}
			}
			else //Need to login via webtracking because FirstName was not stored in Local data
			{
				var task = Task.Run(() => ((App)Application.Current).WebTrackingLogin());
				if (task.Result == true) //WebTracking Login Result
				{
					 MacrosHelper.Instance.SetResetMacroMainPage(true);
					OnSetName();
				}
				else
				{
					 MacrosHelper.Instance.SetResetMacroMainPage(false);

					Application.Current.MainPage.DisplayAlert("Warning", "Failed to login. Please check your email and password then try again.", "OK", "Cancel").ContinueWith((task) =>
					{
						;
					});
				}
			}
#endif
    }

    //Command: Subscription Check
    void OnSubscriptionCheck()
    {
        CheckSubscription checkSubscription = new CheckSubscription();
        var task2 = Task.Run(() =>
            checkSubscription.CheckCurrentUserSubscription(productId, App.LocalStorage.Email));
        var successful2 = task2.Result;

        string SubscriptionStatus = "Inactive";

        if (App.LocalStorage.FirstName != null)
        {
            if (App.LocalStorage.SubStatus.Equals("Allow"))
            {
                SubscriptionStatus = "<span style=\"color:green\">Active</span>";
            }
            else if (App.LocalStorage.SubStatus.Equals("Prevent"))
            {
                SubscriptionStatus = "<span style=\"color:red\">Inactive</span>";
            }
        }

        OnPropertyChanged(nameof(SubscriptionStatus));
        Application.Current.MainPage.DisplayAlert("Subscription", "Subscription Status: " + SubscriptionStatus + "", "OK", "Cancel");
    }

    //Command: Change Password
    async void OnChangePassword()
    {
#if WINDOWS
		bool hadSubNow = false;
		try
		{
			using HttpClient client = new HttpClient();
			string uriString = Constants.AccountServiceUrl + "api_account_webtracking_login.php?username=" + Uri.EscapeDataString(App.LocalStorage.Email ?? "") + "&appname=ObleVel";
			HttpResponseMessage? response = await client.PostAsync(uriString, new FormUrlEncodedContent(new Dictionary<string, string> { ["id"] = App.LocalStorage.Email, ["password"] = App.LocalStorage.Password, ["prog"] = "ObleVel" }));
			string responseValue;
			if (response.StatusCode == System.Net.HttpStatusCode.OK)
			{
				responseValue = response.Content.ReadAsStringAsync().Result;
				Debug.WriteLine("responseValue" + responseValue);
#pragma warning disable CS0168 // Variable is declared but never used
				LoginError localError;
				try
				{
					localError = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginError>(responseValue);
					Debug.WriteLine("Error: " + responseValue);
					await Application.Current.MainPage.DisplayAlert("Message", "In order to change your password during the Beta period, please visit https://www.account-service.example/account.php#py and login.", "OK", "Cancel").ContinueWith((task) =>
					{
						//Close Loading Spinner
						(Application.Current.MainPage as AppShell).ShowLoading(false);
					});


				}
				catch 
				{
					LoginSuccess localLS;
					localLS = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginSuccess>(responseValue);

					Debug.WriteLine("login success");
					Debug.WriteLine("So far configured OK: " + localLS.SoFarConfiguredOk);
					Debug.WriteLine("Paid service: " + localLS.PaidService);
					Debug.WriteLine("Sub start: " + localLS.SubStart);
					Debug.WriteLine("Processed Success Response");

					if (localLS.SubStart != null)
					{
						localLS.SubStart = filterDate(localLS.SubStart);
					}

				}
#pragma warning restore CS0168 // Variable is declared but never used

			}
		}
		catch (Exception e)
		{
			Debug.WriteLine("That login ain't right");
	   }
#else
            bool hadSubNow = false;

            // Check subscription status
            try
            {
                using HttpClient client = new HttpClient();

                List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>();
                values.Add(new KeyValuePair<string, string>("id", App.LocalStorage.Email));
                values.Add(new KeyValuePair<string, string>("password", App.LocalStorage.Password));
                values.Add(new KeyValuePair<string, string>("prog", "ObleVel"));

                FormUrlEncodedContent content = new FormUrlEncodedContent(values);

                string uriString = Constants.AccountServiceUrl + "api_account_webtracking_login.php?username=" +
                                   Uri.EscapeDataString(App.LocalStorage.Email ?? "") + "&appname=ObleVel";
                HttpResponseMessage? response = await client.PostAsync(uriString, content);
                response.EnsureSuccessStatusCode();

                string responseValue;
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    responseValue = response.Content.ReadAsStringAsync().Result;
#pragma warning disable CS0168 // Variable is declared but never used
                    Models.LoginError localError;
                    try
                    {
                        localError = Newtonsoft.Json.JsonConvert.DeserializeObject<Models.LoginError>(responseValue);
                    }
                    catch (Exception e)
                    {
                        LoginSuccess? localLS = Newtonsoft.Json.JsonConvert.DeserializeObject<LoginSuccess>(responseValue);
                        if (localLS?.SubStart != null)
                        {
                            localLS.SubStart = filterDate(localLS.SubStart);
                        }
                    }
                    await Application.Current.MainPage.DisplayAlert(
                        "Message",
                        "In order to change your password while in the Beta period, please visit https://www.account-service.example/account.php#py and use that facility to change your password.", 
                        "Continue",
                        "Not right now"
                    ).ContinueWith((task) =>
                    {
                        //Close Loading Spinner
                        (Application.Current.MainPage as AppShell).ShowLoading(false);
                    });
#pragma warning restore CS0168 // Variable is declared but never used
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine("That login ain't right");
                Console.WriteLine("Outer Exception: " + e.Message);
                await Shell.Current.DisplayAlert("Account", "Login failed please try refreshing the pages", "OK").ContinueWith((task) =>
                {
                    //Close Loading Spinner
                    (Application.Current.MainPage as AppShell).ShowLoading(false);
                });
            }
#endif
    }

    //Command: Show Privacy Policy
    async void OnShowPrivacyPolicy()
    {
        await Browser.OpenAsync(Constants.PrivacyPolicyUrl, BrowserLaunchMode.SystemPreferred);
        Shell.Current.FlyoutIsPresented = false;
        (Application.Current.MainPage as AppShell).ShowLoading(false);
    }

    //Command: Show Terms And Conditions
    async void OnShowTermsConditions()
    {
        await Browser.OpenAsync(Constants.TermsConditionsUrl, BrowserLaunchMode.SystemPreferred);
        Shell.Current.FlyoutIsPresented = false;
        (Application.Current.MainPage as AppShell).ShowLoading(false);

    }

    //Command: Show Help URL - (General Help)
    async void OnShowHelp()
    {
        await Browser.OpenAsync("https://www.vendor-site.example/Applications/FuelTax/", BrowserLaunchMode.SystemPreferred);
        Shell.Current.FlyoutIsPresented = false;
        (Application.Current.MainPage as AppShell).ShowLoading(false);

    }


    async void OnPurchaseSubscription()
    {
        Debug.WriteLine($"Subscription purchase begin for id {App.LocalStorage.Email} ");
        bool success = await ((ObleVel.App)Application.Current).CheckWithWebtrackingAccount(App.LocalStorage.Email, App.LocalStorage.Password);
        if (success)
        {
            if (ObleVel.ViewModels.BaseViewModel.canConfigure == true)
            {
#if WINDOWS
#else
                var task = Task.Run(() =>
                ((App)Application.Current).PaidStatus(App.LocalStorage.SubStatus));
                var successful = task.Result;
#endif
                Application.Current.MainPage.DisplayAlert("Account",
                        "You are already subscribed user, no need to subscribe again",
                        "OK", "Cancel")
                    .ContinueWith((task) =>
                    {
                        //Close Loading Spinner
                        (Application.Current.MainPage as AppShell).ShowLoading(false);
                    });
            }
            else
            {
#if WINDOWS
#else
                await Browser.OpenAsync("https://www.vendor-site.example/order/?lic=SUBSCRIPTION&id=" + App.LocalStorage.Email + "&s=" + App.LocalStorage.Password + "&shopper_interface=window",
                    BrowserLaunchMode.SystemPreferred);
                (Application.Current.MainPage as AppShell).ShowLoading(false);
#endif
            }
        }
        else
        {
            await Shell.Current.DisplayAlert("Account", "Login failed please try refreshing the pages", "OK", "Cancel").ContinueWith((task) =>
            {
                //Close Loading Spinner
                (Application.Current.MainPage as AppShell).ShowLoading(false);
            });
        }
        Shell.Current.FlyoutIsPresented = false;
    }

    async void OnDeleteAccount()
    {
        Debug.WriteLine($"Subscription purchase begin for id {App.LocalStorage.Email} ");
        bool success = await ((ObleVel.App)Application.Current).CheckWithWebtrackingAccount(App.LocalStorage.Email, App.LocalStorage.Password);
        if (success)
        {
            if (ObleVel.ViewModels.BaseViewModel.canConfigure == true)
            {
#if WINDOWS
#else
                var task = Task.Run(() =>
                ((App)Application.Current).PaidStatus(App.LocalStorage.SubStatus));
                var successful = task.Result;
#endif
                const string productId = "FuelTaxMonthlySubscription";
#pragma warning disable CS0168 // Variable is declared but never used
                bool hadSubNow = false, hadSubUntil = false;
                bool streamVal = false;
                string responseBody;
                hadSubNow = true; //This should have been false but app will not work as expected when button is 
                // clicked so i have forceed it to be true.
                hadSubUntil = false;

#if WINDOWS
				// Check subscription status
				try
				{
					using HttpClient client = new HttpClient();
					var h = new MultipartFormDataContent();
					var userName = new StringContent(App.LocalStorage.Email);

					h.Add(userName, "username");

					string uriString = Constants.AccountServiceRootUrl + "api_check_subscription.php?username=" + App.LocalStorage.Email + "&appname=ObleVel";

					HttpResponseMessage? response = await client.GetAsync(uriString);
					if (response.StatusCode == System.Net.HttpStatusCode.OK)
					{
						response.EnsureSuccessStatusCode();
						streamVal = true;
						responseBody = response.Content.ReadAsStringAsync().Result;
					}
					else responseBody = App.LocalStorage.SubStatus;

					if (streamVal)
					{
						if (responseBody == "ErrorOccured")
						{
							hadSubNow = false;
							hadSubUntil = false;
						}
						else
						{
							JObject subStatus = JObject.Parse(responseBody);
							hadSubNow = (!subStatus["current"].Equals(null)) ? true : false; //check for invalid status (sub end < now)
							hadSubUntil = (!subStatus["hadSubscriptionUntil"].Equals(null)) ? true : false;//check for server response back time is null (webtracking account)
						}
					}
				}
				catch (Exception ex)
				{
					Debug.WriteLine("Outer Exception: " + ex.Message);
				}
#else
              

                var billing = CrossInAppBilling.Current;

                try
                {
                    var connected = await billing.ConnectAsync(ItemType.Subscription);

                    var subscriptions = await billing.GetPurchasesAsync(ItemType.Subscription);
                    var active = subscriptions.FirstOrDefault(a => a.ProductId == productId);
                    if (active == null)
                    {
                        hadSubNow = false;
                    }
                    else
                    {
                        hadSubNow = true;
                        var userName = App.LocalStorage.Email;
                        await MainThread.InvokeOnMainThreadAsync(async () =>
                        {
                            string actionName = await MainThread.InvokeOnMainThreadAsync<string>(async () =>
                                await (App.Current.MainPage as AppShell).DisplayActionSheet("Subscription for user " + App.LocalStorage.Email + " already exists. Cancel subscription there first, have logged in with proper account.",
                                    null, null, "Cancel Existing Subscription") ?? "");

                            Debug.WriteLine("Action: " + actionName);
                            switch (actionName)
                            {
                                case "Cancel Existing Subscription":
                                    await Browser.OpenAsync("https://www.vendor-site.example/admin/viewsubscriptions.php?username=" + userName,
                                        BrowserLaunchMode.SystemPreferred);
                                    break;
                            }
                        });

                        (Application.Current.MainPage as AppShell).ShowLoading(false);
                    }

                }
                finally
                {
                    await billing.DisconnectAsync();
                }
#endif
#pragma warning restore CS0168 // Variable is declared but never used

                if (hadSubNow == false)
                {
                    try
                    {
                        //Ask if they want to delete account.
                        Boolean confirmationResponse = await Shell.Current.DisplayAlert("DELETE ACCOUNT?",
                            "Deleting your LormeVia account will cause you to be logged out of the application and you will need to create a new account.  Are you sure you would like to delete your LormeVia account?",
                            "Yes", "No").ContinueWith((task) =>
                        {
                            //Close Loading Spinner
                            (Application.Current.MainPage as AppShell).ShowLoading(false);
                            return task.Result;
                        });

                        if (confirmationResponse == true)
                        {
                            LoadingIndicatorShow = true;

                            bool deleteSuccess = false;
#if WINDOWS
							// Delete Account
							using HttpClient client = new HttpClient();
							var h = new MultipartFormDataContent();
							var userName = new StringContent(App.LocalStorage.Email);
							var userPassword = new StringContent(App.LocalStorage.Password);

							h.Add(userName, "username");
							h.Add(userPassword, "password");

							string uriString = Constants.AccountServiceRootUrl + "delete-account.php?username=" + Uri.EscapeDataString(App.LocalStorage.Email ?? "");

							HttpResponseMessage? response = await client.PostAsync(uriString, h);


							//Check and save response
							if (response.StatusCode == System.Net.HttpStatusCode.OK)
							{
								responseBody = response.Content.ReadAsStringAsync().Result;
								if (responseBody == "DeletedSuccessfully")
								{
									deleteSuccess = true;
								}
							}
#else
                            try
                            {
                                // Delete Account
                                using HttpClient client = new HttpClient();
                                List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>();
                                values.Add(new KeyValuePair<string, string>("username", App.LocalStorage.Email));
                                values.Add(new KeyValuePair<string, string>("password", App.LocalStorage.Password));

                                FormUrlEncodedContent content = new FormUrlEncodedContent(values);

                                string uriString = Constants.AccountServiceRootUrl + "delete-account.php?username=" +
                                                   Uri.EscapeDataString(App.LocalStorage.Email ?? "");

                                HttpResponseMessage? response = await client.PostAsync(uriString, content);


                                //Check and save response
                                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                                {
                                    responseBody = response.Content.ReadAsStringAsync().Result;
                                    if (responseBody == "DeletedSuccessfully")
                                    {
                                        deleteSuccess = true;
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                await Shell.Current.DisplayAlert("DELETE ACCOUNT",
                                    "Exception, please contact us at support@account-service.example for assitance deleting this account.",
                                    "OK").ContinueWith((task) =>
                                {
                                    //Close Loading Spinner
                                    (Application.Current.MainPage as AppShell).ShowLoading(false);
                                });
                            }
#endif


                            if (deleteSuccess == true)
                            {
                                await Shell.Current.DisplayAlert("DELETE ACCOUNT",
                                    "Your account has been deleted successfully and be redirected to the Website 'User Monthly Expenses Tracking'",
                                    "OK").ContinueWith((task) =>
                                {
                                    //Close Loading Spinner
                                    (Application.Current.MainPage as AppShell).ShowLoading(false);
                                });
                                InitDataFile();
                                #if IOS
                                // Launch URL
                                await Browser.OpenAsync("https://www.account-service.example/expenses_complete.php",
                                    BrowserLaunchMode.SystemPreferred);
                                #endif
                                App.Current.Quit();
                            }
                            else
                            {
                                await Shell.Current.DisplayAlert("DELETE ACCOUNT",
                                    "Error something was wrong, please try again or contact us at support@account-service.example for assitance deleting this account.",
                                    "OK").ContinueWith((task) =>
                                {
                                    //Close Loading Spinner
                                    (Application.Current.MainPage as AppShell).ShowLoading(false);
                                });
                            }
                        }
                        else
                        {
                            LoadingIndicatorShow = false;

                            DeleteAccountCommand?.ChangeCanExecute();
                            Shell.Current.FlyoutIsPresented = false;
                        }
                    }
                    catch (Exception e)
                    {
                        LoadingIndicatorShow = false;
                        Shell.Current.FlyoutIsPresented = false;
                        DeleteAccountCommand?.ChangeCanExecute();
                        await Shell.Current.DisplayAlert("DELETE ACCOUNT",
                            "Exception, please contact us at support@account-service.example for assitance deleting this account.",
                            "OK").ContinueWith((task) =>
                        {
                            //Close Loading Spinner
                            (Application.Current.MainPage as AppShell).ShowLoading(false);
                        });
                    }
                }
                else
                {
                    await Shell.Current.DisplayAlert("DELETE ACCOUNT",
                        "Error something was wrong and you account may have a subscription attached to it, please try again or contact us at support@account-service.example for assitance deleting this account.",
                        "OK").ContinueWith((task) =>
                    {
                        //Close Loading Spinner
                        (Application.Current.MainPage as AppShell).ShowLoading(false);
                    });
                }
            }
            else
            {
#if WINDOWS
#else
                await Browser.OpenAsync("https://www.vendor-site.example/order/?lic=SUBSCRIPTION&id=" + App.LocalStorage.Email + "&s=" + App.LocalStorage.Password + "&shopper_interface=window",
                    BrowserLaunchMode.SystemPreferred);
                       (Application.Current.MainPage as AppShell).ShowLoading(false);

#endif
            }
        }
        else
        {
            await Shell.Current.DisplayAlert("Account", "Login failed please try refreshing the pages", "OK").ContinueWith((task) =>
            {
                //Close Loading Spinner
                (Application.Current.MainPage as AppShell).ShowLoading(false);
            });
        }
    }

    async void OnSubscriptionRestore()
    {
        Debug.WriteLine($"Subscription purchase begin for id {App.LocalStorage.Email} ");
        bool success = await ((ObleVel.App)Application.Current).CheckWithWebtrackingAccount(App.LocalStorage.Email, App.LocalStorage.Password);
        if (success)
        {
            if (ObleVel.ViewModels.BaseViewModel.canConfigure == true)
            {
#if WINDOWS
#else
                var task = Task.Run(() =>
                ((App)Application.Current).PaidStatus(App.LocalStorage.SubStatus));
                var successful = task.Result;
#endif
                Application.Current.MainPage.DisplayAlert("Account",
                        "You are already subscribed user, no need to subscribe again",
                        "OK", "Cancel")
                    .ContinueWith((task) =>
                    {
                        //Close Loading Spinner
                        (Application.Current.MainPage as AppShell).ShowLoading(false);
                    });
            }
            else
            {
#if WINDOWS
#else
                await Browser.OpenAsync("https://www.vendor-site.example/order/?lic=SUBSCRIPTION&id=" + App.LocalStorage.Email + "&s=" + App.LocalStorage.Password + "&shopper_interface=window",
                    BrowserLaunchMode.SystemPreferred);
                (Application.Current.MainPage as AppShell).ShowLoading(false);
#endif
            }
        }
        else
        {
            await Shell.Current.DisplayAlert("Account", "Login failed please try refreshing the pages", "OK", "Cancel").ContinueWith((task) =>
            {
                //Close Loading Spinner
                (Application.Current.MainPage as AppShell).ShowLoading(false);
            });
        }
    }


    /// <summary>Resets the user data file after the account is deleted.</summary>
    public static void InitDataFile()
    {
        App.LocalStorage.Email = App.LocalStorage.Password = App.LocalStorage.FirstName = App.LocalStorage.LastName = null;
        App.LocalStorage.SubStatus = App.LocalStorage.SubStart = App.LocalStorage.Plan = null;
        App.LocalStorage.SaveUserDataToFile();
    }

    static string filterDate(string dateToFilter)
    {
        if (dateToFilter != null && dateToFilter != "")
        {
            if (!dateToFilter.Contains("T") || !dateToFilter.Contains("Z"))
            {
                if (dateToFilter.Length > 10)
                {
                    dateToFilter = dateToFilter.Substring(0, 10);
                }

                return dateToFilter;
            }
            else
            {
                return dateToFilter.Substring(0, dateToFilter.IndexOf("T"));
            }
        }
        else
        {
            return DateTime.Now.ToString("yyyy-MM-dd");
        }
    }
}
