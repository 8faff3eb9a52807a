namespace ObleVel.Models
{
    /// <summary>
    /// The account service's answer to a password reset; the success flag is text, not a bool.
    /// </summary>
    public class PasswordReset
    {
        string successFail;
        public string SuccessFail { get => successFail; set => successFail = value; }
        string tempPassword;
        public string TempPassword { get => tempPassword; set => tempPassword = value; }
    }
}
