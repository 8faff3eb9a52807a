/*
 * Holds one SIFL result row: a name, its amount kept as text, and the aircraft.
 */
namespace ObleVel.Models
{
    public class SIFLAmounts
    {

        public string Name { get; set; }
        public string SIFLAmount { get; set; }

        public string Aircraft { get; set; } 

    }
}
