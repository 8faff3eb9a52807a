// Part of the services stand-in: its data, one JSON file a collection in its data folder.
using Newtonsoft.Json;

namespace ObleVel.Server;

public sealed class Store(string folder)
{
    readonly object gate = new();

    public string Folder { get; } = Directory.CreateDirectory(folder).FullName;

    public List<T> Read<T>(string name)
    {
        lock (gate)
        {
            string path = Path.Combine(Folder, name + ".json");
            return File.Exists(path) ? JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(path)) : new List<T>();
        }
    }

    /// <summary>Reads a collection, lets the change run on it, and writes it back.</summary>
    public TResult Change<T, TResult>(string name, Func<List<T>, TResult> change)
    {
        lock (gate)
        {
            var items = Read<T>(name);
            var result = change(items);
            File.WriteAllText(Path.Combine(Folder, name + ".json"), JsonConvert.SerializeObject(items, Formatting.Indented));
            return result;
        }
    }

    /// <summary>A plain data file shipped beside the server's code.</summary>
    public static string DataFile(string name) => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", name));
}
