/*
 * Holds the parts of a sign-in answer as strings, and LoginError holds only a login value and an
 * error text.
 */
namespace ObleVel.Models
{
    public class LoginSuccess
    {
        /// <summary>
        /// SuccessFail, TrialStart, SubscriptionStart and Error have setters only, so once assigned
        /// their values can be read only inside this class.
        /// </summary>
        string successFail;
        public string SuccessFail { set => successFail = value; }
        string trialStart;
        public string TrialStart { set => trialStart = value; }
        string subscriptionStart;
        public string SubscriptionStart { set => subscriptionStart = value; }
        string error;
        public string Error { set => error = value; }

        public string Login { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string SubStatus { get; set; }
        public string SubStart { get; set; }
        public string Plan { get; set; }
        /// <summary>The app API's token for the signed-in user.</summary>
        public string Token { get; set; }
    }

    /// <summary>The account service's answer to a sign-in that it refused.</summary>
    public class LoginError
    {
        public string Login { get; set; }
        public string Error { get; set; }
    }
}
