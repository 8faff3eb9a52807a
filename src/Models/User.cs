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
        public bool TermsAccepted { get; set; }

        /// <summary>
        /// The password, when it has at least eight characters, and the repeated password, when it
        /// matches; null in a slot that fails.
        /// </summary>
        public string[] PasswordPrompt() =>
        [
            Password?.Length >= 8 ? Password : null,
            Password1 != null && Password1 == Password ? Password1 : null
        ];

        /// <summary>Whether first name, last name, email, password and the terms are each given and valid.</summary>
        public bool[] UserPrompt() =>
        [
            !string.IsNullOrWhiteSpace(FirstName),
            !string.IsNullOrWhiteSpace(LastName),
            System.Text.RegularExpressions.Regex.IsMatch(Email ?? "", @"^[^@\s]+@[^@\s]+\.[^@\s]+$"),
            Password?.Length >= 8,
            TermsAccepted
        ];

    }
}
