namespace ObleVel.Models
{
    // The user's settings that the app API's calculation requests carry; a value left out takes the
    // API's default.
    public class UserSettings
    {
        public bool count_repositioning { get; set; }
    }

    public class UserGenerals
    {
    }

    public class UserContents
    {
    }

    public class UserCrew
    {
    }

    public class UserCalculations
    {
        public int perspective_year { get; set; }
    }

    /// <summary>An app meta setting as the app API answers it.</summary>
    public class AppMetaAccess
    {
        public bool countRepositioning { get; set; }
    }

    /// <summary>The push notification that tells the user's devices of a purchase.</summary>
    public class PushNotificationModel
    {
        public PushNotificationModel(string productId) => ProductId = productId;

        public string ProductId { get; }
    }

    /// <summary>Where sign-up sends the user next, and whether it hands the credentials to Log In.</summary>
    public class AuthenticationManager
    {
        public string RedirectLogin { get; set; }
        public string SignUpSuccessForLogin { get; set; }
    }

    /// <summary>A flight entry that the checks refuse, with the message shown to the user.</summary>
    public class InputValidationException : Exception
    {
        public InputValidationException(string message) : base(message)
        {
        }
    }
}
