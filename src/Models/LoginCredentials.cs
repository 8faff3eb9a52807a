namespace ObleVel.Models
{
    /// <summary>
    /// Write-only, so the password cannot be read back through a property getter.
    /// </summary>
    public class LoginCredentials
    {
        string email;
        public string Email { set => this.email = value; }
        string password;
        public string Password { set => this.password = value; }
    }
}
