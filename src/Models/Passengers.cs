namespace ObleVel.Models
{
    /// <summary>
    /// One entry of a passenger slot as PassengersViewModel hands it back to the flight screen: the
    /// value that the Passengers screen holds, else the one the flight screen had.
    /// </summary>
    public class Passengers
    {
        readonly object current, previous;

        public Passengers(object current, object previous)
        {
            this.current = current;
            this.previous = previous;
        }

        /// <summary>The first of the two values that is set (not null, "" or false), as text; "" when neither is.</summary>
        public string Coalesce() => Convert.ToString(new[] { current, previous }.FirstOrDefault(v => v is not (null or "" or false))) ?? "";
    }
}
