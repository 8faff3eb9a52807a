using System.Diagnostics;
using ObleVel.Models;
using Newtonsoft.Json.Linq;
#if WINDOWS
using System.Net.Http.Headers;
#else
using Plugin.InAppBilling;
#endif

namespace ObleVel;
public class CheckSubscription
{
    public async Task<bool> CheckCurrentUserSubscription(string productId, string Email)
    {
        //Check subscription status
        bool streamVal = false;
        string responseBody;
        bool hadSubNow = true;
        bool hadSubUntil = false;
        JToken subStatus = new JObject();
        using (HttpClient client = new HttpClient())
        {
            string userEmail;
            if (Email == null || Email == "")
            {
                App.LocalStorage.GetUserDataFromFile();
                userEmail = App.LocalStorage.Email;
            }
            else
            {
                userEmail = Email;
            }
            string uriString = Constants.AccountServiceUrl + "api_check_subscription.php?username=" + userEmail + "&appname=ObleVel";
            HttpResponseMessage? response;
#if WINDOWS
            try
            {
                response = await client.GetAsync(uriString);
            }
            catch (Exception e)
            {
                return false;
            }
            subStatus = new JObject();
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
                    return false;
                }

                subStatus = JObject.Parse(responseBody);
                hadSubNow = !subStatus["current"].Equals(null);
                hadSubUntil = !subStatus["hadSubscriptionUntil"].Equals(null);
            }

#else
            //used when you are Go Live and use real In App Purchases
            var billing = CrossInAppBilling.Current;

            try
            {
                var connected = await billing.ConnectAsync(ItemType.Subscription);

                var subscriptions = await billing.GetPurchasesAsync(ItemType.Subscription);
                var active = subscriptions.FirstOrDefault(a => a.ProductId == productId);
                hadSubNow = active != null;
                response = new HttpResponseMessage();
            }
            finally
            {
                await billing.DisconnectAsync();
            }

            if (hadSubNow)
            {
                LoginSuccess localLS = new LoginSuccess();

                localLS.Email = userEmail;
                localLS.SubStart = filterDate(App.LocalStorage.SubStart);
                localLS.SubStatus = "Allow";
                localLS.Plan = "monthly";

#if __IOS__
				responseBody = "[{\"current\":\"" + filterDate(localLS.SubStart) + "\",\"next\":null,\"plan\":\"" + localLS.Plan + "\"},[]]";
#else
                responseBody =
                    "[{\"current\":\"" + localLS.SubStart + "\",\"next\":null,\"plan\":\"" + localLS.Plan + "\"},[]]";
#endif
                subStatus = JToken.Parse(responseBody);
                hadSubUntil = true;
            }

#endif
        }

        Debug.WriteLine("hadSubNow: " + hadSubNow);
        if (hadSubNow)
        {
            LoginSuccess localLS = new LoginSuccess();

            localLS.Email = Email;
            localLS.SubStart = filterDate(App.LocalStorage.SubStart);
            localLS.SubStatus = "Allow";
            localLS.Plan = "monthly";

            var task = Task.Run(() => ((App)Application.Current).PaidStatus(localLS));
            var successful = task.Result;
        }
        else if (hadSubUntil)
        {
            //Set subscription start to monthly subscription so user can access downloaded files after subscription end.
            if ((((JArray)subStatus[0]).First)["plan"].ToString() == "monthly")
            {
                LoginSuccess localLS = new LoginSuccess();

                localLS.Email = Email;
                localLS.SubStart = filterDate((((JArray)subStatus[0]).First)["current"].ToString());
                localLS.SubStatus = "Allow";
                localLS.Plan = (((JArray)subStatus[0]).First)["plan"].ToString();
                var task = Task.Run(() => ((App)Application.Current).PaidStatus(localLS));
                var successful = task.Result;
            }
            else
            {
                Debug.WriteLine("Subscription is not Monthly");
                App.LocalStorage.GetUserDataFromFile();
                LoginSuccess localLS = new LoginSuccess();

                localLS.Email = Email;
                localLS.SubStart = filterDate(App.LocalStorage.SubStart);
                localLS.SubStatus = "Prevent";
                localLS.Plan = "";

                var task = Task.Run(() => ((App)Application.Current).PaidStatus(localLS));
                var successful = task.Result;
            }
        }
        else
        {
            //don't allow users who subscribed to webtracking login
            App.LocalStorage.GetUserDataFromFile();
            LoginSuccess localLS = new LoginSuccess();

            localLS.Email = Email;
            localLS.SubStart = filterDate(App.LocalStorage.SubStart);
            localLS.SubStatus = "Prevent";
            localLS.Plan = "";

            var task = Task.Run(() => ((App)Application.Current).PaidStatus(localLS));
            var successful = task.Result;
        }

        return hadSubNow;
    }

    public async Task<bool> SubscriptionCheck(ObleVel.Models.LoginSuccess localLS, string Email,
        string password, string productId)
    {
        //Check subscription status

#if WINDOWS
        if (App.LocalStorage != null)
        {
            App.LocalStorage.GetUserDataFromFile();
            localLS.SubStatus = App.LocalStorage.SubStatus;
            localLS.SubStart = App.LocalStorage.SubStart;
        }

        bool streamVal = false;
        string responseBody;
        bool hadSubNow = true;
        bool hadSubUntil = false;
        JObject subStatus = new JObject();
        using (HttpClient client = new HttpClient())
        {
            string uriString = Constants.AccountServiceUrl + "api_check_subscription.php?username=" + Email + "&appname=ObleVel";
            HttpResponseMessage? response;
            try
            {
                response = await client.GetAsync(uriString);
            }
            catch (Exception e)
            {
                return false;
            }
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
                    LoginSuccess successLS = new LoginSuccess();
                    successLS.Login = "SUCCESS";
                    successLS.SubStatus = "Prevent";
                    var task = ((App)Application.Current).PaidStatus(successLS);
                    var successful = task.Result;
                    return false;
                }
#pragma warning restore CS0168 // Variable is declared but never used
                subStatus = JObject.Parse(responseBody);
                hadSubNow = !subStatus["current"].Equals(null);
                hadSubUntil = !subStatus["hadSubscriptionUntil"].Equals(null);
            }
        }
#else


        bool hadSubNow = false;
        bool hadSubUntil = false;
        Debug.WriteLine("In Subscription Check");
        var billing = CrossInAppBilling.Current;

        try
        {
            Debug.WriteLine("Before connect");
            var connected = await billing.ConnectAsync(ItemType.Subscription);

            var subscriptions = await billing.GetPurchasesAsync(ItemType.Subscription);
            foreach (var Subscription in subscriptions)
            {
                Debug.WriteLine("ProductId : " + Subscription.ProductId);
            }

            var active = subscriptions.FirstOrDefault(a => a.ProductId == productId);
            if (active != null)
            {
                hadSubNow = true;
            }
        }
        catch (Exception e)
        {
            Debug.WriteLine(e.Message + " : " + e.StackTrace);
        }
        finally
        {
            await billing.DisconnectAsync();
        }
#endif

        Debug.WriteLine("hadSubNow: " + hadSubNow);
        if (hadSubNow)
        {
            Debug.WriteLine("hadSubNow: no value set " + hadSubNow);
            ObleVel.Models.LoginError localError = new ObleVel.Models.LoginError();
            localError.Login = "NOTLOGGEDIN";

            ObleVel.Models.LoginError localConfigureError = new ObleVel.Models.LoginError();
            localConfigureError.Login = "NOTLOGGEDIN";
            try
            {
                using (HttpClient client = new HttpClient())
                {
#if WINDOWS
                    var h = new MultipartFormDataContent();
                    var prog = new StringContent("ObleVel");
                    var userName = new StringContent(Email);
                    var pass = new StringContent(password);

                    h.Add(prog, "prog");
                    h.Add(userName, "id");
                    h.Add(pass, "password");
#else

                    List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>();
                    values.Add(new KeyValuePair<string, string>("id", Email));
                    values.Add(new KeyValuePair<string, string>("password", password));
                    values.Add(new KeyValuePair<string, string>("prog", "ObleVel"));

                    FormUrlEncodedContent content = new FormUrlEncodedContent(values);
#endif
                    string uriString =
                        Constants.AccountServiceUrl + "api_account_webtracking_login.php?username=" + Email +
                        "&password=" + password + "&appname=ObleVel";
                    HttpResponseMessage? response;
#if WINDOWS
                    response = await client.GetAsync(uriString);
#else
                    response = await client.PostAsync(uriString, content);
#endif
                    var stream = await response.Content.ReadAsStreamAsync();
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                    }
                    else
                    {
                        LoginSuccess successLS = new LoginSuccess();
                        successLS.Login = "SUCCESS";
                        successLS.SubStatus = "Prevent";
                        var task = ((App)Application.Current).PaidStatus(successLS);
                        var successful = task.Result;
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                LoginSuccess successLS = new LoginSuccess();
                successLS.Login = "SUCCESS";
                successLS.SubStatus = "Prevent";
                var task = ((App)Application.Current).PaidStatus(successLS);
                var successful = task.Result;
                return false;
            }
#if IOS
			localLS.SubStart = filterDate(localLS.SubStart);
#endif
            Debug.WriteLine("localLS.SubStart: " + localLS.SubStart);
            ((AppShell)Application.Current.MainPage).ReloadMenuItems();
            var task2 = Task.Run(() =>
                ((App)Application.Current).PaidStatus(localLS));
            var successful2 = task2.Result;
        }
        else
        {
            ObleVel.Models.LoginError localError = new ObleVel.Models.LoginError();
            localError.Login = "NOTLOGGEDIN";

            //Check webtracking login
            try
            {
                using (HttpClient client = new HttpClient())
                {
#if WINDOWS
                    var h = new MultipartFormDataContent();
                    var prog = new StringContent("ObleVel");
                    var userName = new StringContent(Email);
                    var pass = new StringContent(password);

                    h.Add(prog, "prog");
                    h.Add(userName, "id");
                    h.Add(pass, "password");
#else

                    List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>();
                    values.Add(new KeyValuePair<string, string>("id", Email));
                    values.Add(new KeyValuePair<string, string>("password", password));
                    values.Add(new KeyValuePair<string, string>("prog", "ObleVel"));

                    FormUrlEncodedContent content = new FormUrlEncodedContent(values);
#endif
                    string uriString =
                        Constants.AccountServiceUrl + "api_account_webtracking_login.php?username=" + Email +
                        "&password=" + password + "&appname=ObleVel";
                    HttpResponseMessage? response;
#if WINDOWS
                    response = await client.GetAsync(uriString);
#else
                    response = await client.PostAsync(uriString, content);
#endif
                    var stream = await response.Content.ReadAsStreamAsync();
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                    }
                    else
                    {
                        Debug.WriteLine("webtraking connection issue");
                        LoginSuccess successLS = new LoginSuccess();
                        successLS.Login = "SUCCESS";
                        successLS.SubStatus = "Prevent";
                        var task = ((App)Application.Current).PaidStatus(successLS);
                        var successful = task.Result;
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine("webtracking Error");
                LoginSuccess successLS = new LoginSuccess();
                successLS.Login = "SUCCESS";
                successLS.SubStatus = "Prevent";
                var task = ((App)Application.Current).PaidStatus(successLS);
                var successful3 = task.Result;
                return false;
            }

            ObleVel.Models.LoginSuccess localLS2 = new ObleVel.Models.LoginSuccess();

            localLS2.Email = Email;
            localLS2.SubStart = filterDate(localLS.SubStart);
            localLS2.SubStatus = "Allow";
            localLS2.Plan = "monthly";
            var task3 = Task.Run(() => ((App)Application.Current).PaidStatus(localLS2));
            var successful4 = task3.Result;
        }

        return hadSubNow;
    }


    static string filterDate(string dateToFilter)
    {
        if (dateToFilter != null && dateToFilter != "")
        {
            if (!dateToFilter.Contains("T") && !dateToFilter.Contains("Z"))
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
