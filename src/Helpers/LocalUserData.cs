using Newtonsoft.Json;

namespace ObleVel.Helpers
{
    /// <summary>The signed-in user's data, kept in a file in the app data folder.</summary>
    public class LocalUserData
    {
        static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "userdata.json");

        public string Email { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string SubStatus { get; set; }
        public string SubStart { get; set; }
        public string Plan { get; set; }

        /// <summary>Reads the file into this object; with no file, every value is null.</summary>
        public void GetUserDataFromFile()
        {
            lock (typeof(LocalUserData))
            {
                var stored = File.Exists(FilePath) ? JsonConvert.DeserializeObject<LocalUserData>(File.ReadAllText(FilePath)) : null;
                JsonConvert.PopulateObject(JsonConvert.SerializeObject(stored ?? new LocalUserData()), this);
            }
        }

        public void SaveUserDataToFile()
        {
            lock (typeof(LocalUserData))
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(this));
        }
    }
}
