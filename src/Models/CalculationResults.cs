/*
 * Carries one aircraft's calculated hours, miles and business-use percentages as strings, in pairs
 * for the OSM and FBF variants, each with and without maintenance. Every property is a plain get
 * and set over its own private field, with no parsing, rounding or checks, so whatever text a
 * caller stores is returned unchanged. Every field starts as null through the empty constructor,
 * and any result stays null unless something sets it.
 */
namespace ObleVel.Models
{
    /// <summary>
    /// The class raises no property-change notifications, so a view bound to an instance does not
    /// see a value set after binding unless it binds again or is given a new object.
    /// </summary>
    public class CalculationResults
    {
        private string aircraft;
        /// <summary>
        /// The outcome is kept as text rather than a bool, so callers compare against whatever
        /// string the producer wrote.
        /// </summary>
        private string successFail;
        private string businessHours_OSM;
        private string personalHours_OSM;
        /// <summary>
        /// Maintenance hours and miles have one field each, shared by the OSM and FBF figures,
        /// unlike business and personal use, which are split by variant.
        /// </summary>
        private string maintenanceHours;
        private string maintenanceMiles;
        private string businessUsePercentage_OSM_Hours;
        private string businessHours_FBF;
        private string personalHours_FBF;
        private string businessUsePercentage_FBF_Hours;
        private string businessMiles_OSM;
        private string personalMiles_OSM;
        private string businessUsePercentage_OSM_Miles;
        private string businessMiles_FBF;
        private string personalMiles_FBF;
        private string businessUsePercentage_FBF_Miles;
        /// <summary>
        /// The four with-maintenance percentages sit beside the plain ones, but nothing here
        /// derives one from the other, so each must be set on its own or it stays null.
        /// </summary>
        private string businessUsePercentage_OSM_Hours_With_Maintenance;
        private string businessUsePercentage_FBF_Hours_With_Maintenance;
        private string businessUsePercentage_OSM_Miles_With_Maintenance;
        private string businessUsePercentage_FBF_Miles_With_Maintenance;
        /// <summary>
        /// Leaves every field null; callers fill in the results through the setters after
        /// construction.
        /// </summary>
        public CalculationResults()
        {
        }

        /// <summary>
        /// Identifies the aircraft the results belong to; only this string is kept, with no
        /// reference to an AircraftDetails object.
        /// </summary>
        public string Aircraft
        {
            get => aircraft;
            set
            {
                aircraft = value;
            }
        }

        public string SuccessFail
        {
            get => successFail;
            set
            {
                successFail = value;
            }
        }

        public string BusinessHours_OSM
        {
            get => businessHours_OSM;
            set
            {
                businessHours_OSM = value;
            }
        }

        public string PersonalHours_OSM
        {
            get => personalHours_OSM;
            set
            {
                personalHours_OSM = value;
            }
        }

        public string MaintenanceHours
        {
            get => maintenanceHours;
            set
            {
                maintenanceHours = value;
            }
        }

        public string MaintenanceMiles
        {
            get => maintenanceMiles;
            set
            {
                maintenanceMiles = value;
            }
        }

        /// <summary>
        /// Percentages are stored as text, so a caller that needs a number must parse it and handle
        /// null or non-numeric values itself.
        /// </summary>
        public string BusinessUsePercentage_OSM_Hours
        {
            get => businessUsePercentage_OSM_Hours;
            set
            {
                businessUsePercentage_OSM_Hours = value;
            }
        }

        public string BusinessHours_FBF
        {
            get => businessHours_FBF;
            set
            {
                businessHours_FBF = value;
            }
        }

        public string PersonalHours_FBF
        {
            get => personalHours_FBF;
            set
            {
                personalHours_FBF = value;
            }
        }

        public string BusinessUsePercentage_FBF_Hours
        {
            get => businessUsePercentage_FBF_Hours;
            set
            {
                businessUsePercentage_FBF_Hours = value;
            }
        }

        public string BusinessMiles_OSM
        {
            get => businessMiles_OSM;
            set
            {
                businessMiles_OSM = value;
            }
        }

        public string PersonalMiles_OSM
        {
            get => personalMiles_OSM;
            set
            {
                personalMiles_OSM = value;
            }
        }

        public string BusinessUsePercentage_OSM_Miles
        {
            get => businessUsePercentage_OSM_Miles;
            set
            {
                businessUsePercentage_OSM_Miles = value;
            }
        }

        public string BusinessMiles_FBF
        {
            get => businessMiles_FBF;
            set
            {
                businessMiles_FBF = value;
            }
        }

        public string PersonalMiles_FBF
        {
            get => personalMiles_FBF;
            set
            {
                personalMiles_FBF = value;
            }
        }

        public string BusinessUsePercentage_FBF_Miles
        {
            get => businessUsePercentage_FBF_Miles;
            set
            {
                businessUsePercentage_FBF_Miles = value;
            }
        }

        public string BusinessUsePercentage_OSM_Hours_With_Maintenance
        {
            get => businessUsePercentage_OSM_Hours_With_Maintenance;
            set
            {
                businessUsePercentage_OSM_Hours_With_Maintenance = value;
            }
        }

        public string BusinessUsePercentage_FBF_Hours_With_Maintenance
        {
            get => businessUsePercentage_FBF_Hours_With_Maintenance;
            set
            {
                businessUsePercentage_FBF_Hours_With_Maintenance = value;
            }
        }

        public string BusinessUsePercentage_OSM_Miles_With_Maintenance
        {
            get => businessUsePercentage_OSM_Miles_With_Maintenance;
            set
            {
                businessUsePercentage_OSM_Miles_With_Maintenance = value;
            }
        }

        public string BusinessUsePercentage_FBF_Miles_With_Maintenance
        {
            get => businessUsePercentage_FBF_Miles_With_Maintenance;
            set
            {
                businessUsePercentage_FBF_Miles_With_Maintenance = value;
            }
        }
    }
}
