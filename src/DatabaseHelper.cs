using ObleVel.Models;
using SQLite;

namespace ObleVel
{
    /// <summary>The local database of saved flights, in the app data folder.</summary>
    public class DatabaseHelper
    {
        static string DatabasePath => Path.Combine(FileSystem.AppDataDirectory, "flights.db3");

        readonly SQLiteConnection connection;

        public DatabaseHelper()
        {
            connection = new SQLiteConnection(DatabasePath);
            connection.CreateTable<Flightdatum>();
            connection.CreateTable<datefilters>();
        }

        public void Writeflightdatumdata(Flightdatum flight) => connection.Insert(flight);

        public void Writedatefilters(datefilters filter) => connection.Insert(filter);

        /// <summary>Empties the aircraft table; throws while the database has none.</summary>
        public void Purgeaircraftfootprintdata() => connection.Execute("DELETE FROM AircraftDetails");
    }
}
