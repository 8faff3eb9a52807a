/*
 * Holds, for the aircraft named in Aircraft, eight percentage values as unparsed strings; no
 * property here computes, checks or totals them.
 */
namespace ObleVel.Models
{
    /// <summary>
    /// Eight percentages as strings: every pairing of OSM or FBF, hours or miles, with
    /// or without maintenance, for one aircraft.
    /// </summary>
    public class Section274Amount
    {
        /// <summary>
        /// Aircraft is the only identifying value; nothing in this class ties the percentages to a
        /// date or a flight.
        /// </summary>
        string aircraft;
        public string Aircraft { get => aircraft; set => aircraft = value; }
        /// <summary>
        /// Each name reads EntertainmentPercentage, then OSM or FBF, then Hours or Miles, then
        /// optionally With_Maintenance, and these parts decide which of the eight values a caller
        /// gets; for example, the FBF, miles, with-maintenance figure is
        /// EntertainmentPercentage_FBF_Miles_With_Maintenance.
        /// </summary>
        string entertainmentPercentage_OSM_Hours;
        public string EntertainmentPercentage_OSM_Hours { get => entertainmentPercentage_OSM_Hours; set => entertainmentPercentage_OSM_Hours = value; }
        string entertainmentPercentage_FBF_Hours;
        public string EntertainmentPercentage_FBF_Hours { get => entertainmentPercentage_FBF_Hours; set => entertainmentPercentage_FBF_Hours = value; }
        string entertainmentPercentage_OSM_Miles;
        public string EntertainmentPercentage_OSM_Miles { get => entertainmentPercentage_OSM_Miles; set => entertainmentPercentage_OSM_Miles = value; }
        string entertainmentPercentage_FBF_Miles;
        public string EntertainmentPercentage_FBF_Miles { get => entertainmentPercentage_FBF_Miles; set => entertainmentPercentage_FBF_Miles = value; }
        /// <summary>
        /// The four With_Maintenance values repeat the first four pairings in the same order:
        /// OSM_Hours, FBF_Hours, OSM_Miles, FBF_Miles.
        /// </summary>
        string entertainmentPercentage_OSM_Hours_With_Maintenance;
        public string EntertainmentPercentage_OSM_Hours_With_Maintenance { get => entertainmentPercentage_OSM_Hours_With_Maintenance; set => entertainmentPercentage_OSM_Hours_With_Maintenance = value; }
        string entertainmentPercentage_FBF_Hours_With_Maintenance;
        public string EntertainmentPercentage_FBF_Hours_With_Maintenance { get => entertainmentPercentage_FBF_Hours_With_Maintenance; set => entertainmentPercentage_FBF_Hours_With_Maintenance = value; }
        string entertainmentPercentage_OSM_Miles_With_Maintenance;
        public string EntertainmentPercentage_OSM_Miles_With_Maintenance { get => entertainmentPercentage_OSM_Miles_With_Maintenance; set => entertainmentPercentage_OSM_Miles_With_Maintenance = value; }
        string entertainmentPercentage_FBF_Miles_With_Maintenance;
        public string EntertainmentPercentage_FBF_Miles_With_Maintenance { get => entertainmentPercentage_FBF_Miles_With_Maintenance; set => entertainmentPercentage_FBF_Miles_With_Maintenance = value; }
    }
}
