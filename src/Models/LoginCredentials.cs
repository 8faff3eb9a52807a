namespace ObleVel.Models
{
    /// <summary>
    /// The credentials that Log In signs in with.
    /// </summary>
    public class LoginCredentials
    {
        string email;
        public string Email { get => this.email; set => this.email = value; }
        string password;
        public string Password { get => this.password; set => this.password = value; }
    }
}
