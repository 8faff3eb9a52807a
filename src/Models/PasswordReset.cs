namespace ObleVel.Models
{
    /// <summary>
    /// Both members are write-only strings; the success flag is text, not a bool.
    /// </summary>
    public class PasswordReset
    {
        string successFail;
        public string SuccessFail { set => successFail = value; }
        string tempPassword;
        public string TempPassword { set => tempPassword = value; }
    }
}
