namespace ObleVel.Models
{
    /// <summary>
    /// Every member is a string, including the trial and subscription starts, so any date parsing
    /// happens elsewhere.
    /// </summary>
    public class LoginSuccess
    {
        /// <summary>
        /// The outcome is a string rather than a bool, so callers compare text values.
        /// </summary>
        string successFail;
        public string SuccessFail { set => successFail = value; }
        string trialStart;
        public string TrialStart { set => trialStart = value; }
        string subscriptionStart;
        public string SubscriptionStart { set => subscriptionStart = value; }
        string error;
        public string Error { set => error = value; }
    }
}
