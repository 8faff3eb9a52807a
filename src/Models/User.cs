namespace ObleVel.Models
{
    public class User
    {

        public string Email { get; set; }
        public string Password { get; set; }

        public string Password1 { get; set; }

        public string FirstName { get; set; }   
        public string LastName { get; set; }

        /// <summary>
        /// This is text, not a bool, so checks must compare against its string form.
        /// </summary>
        public string ReceiveEmails { get; set; }
        public string FCMID { get; set; }


    }
}
