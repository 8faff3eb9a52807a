/*
 * Carries a subscription record for an email, with the start and the status both held as strings.
 */
namespace ObleVel.Models
{
    public class SubscriptionStatusDatabase
    {

        public string SubscriptionStart { get; set; }
        public string SubscriptionStatus { get; set; }
        public string Email { get; set; }

    }
}
