using ObleVel.Host;
using ObleVel.Server;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObleVel.Tests;

/// <summary>
/// The app as the host starts it: the services stand-in on 127.0.0.1, the platform part, the real
/// MauiProgram.CreateMauiApp() and its window; one for the whole test run.
/// </summary>
public sealed class AppFixture : IDisposable
{
    readonly StringWriter output = new();

    public AppFixture()
    {
        string folder = Path.Combine(Path.GetTempPath(), "lormevia-tests-" + Guid.NewGuid().ToString("N"));
        Server = StandInServer.StartAsync(Path.Combine(folder, "server")).GetAwaiter().GetResult();
        Environment.SetEnvironmentVariable("LORMEVIA_SERVER", Server.Url);
        Host = AppHost.Start(Path.Combine(folder, "device"), TextWriter.Synchronized(output));
        Screen = new Screen(Host);
        Screen.Input("show");
    }

    public StandInServer Server { get; }
    public AppHost Host { get; }
    public Screen Screen { get; }

    /// <summary>Types the commands as a user would and returns what the host printed meanwhile.</summary>
    public string Type(params string[] commands)
    {
        lock (output) output.GetStringBuilder().Clear();
        foreach (var command in commands)
            Screen.Input(command);
        lock (output) return output.ToString();
    }

    /// <summary>Runs code on the app's main thread.</summary>
    public T Run<T>(Func<T> function) => Host.Loop.Invoke(function);

    public void Run(Action action) => Host.Loop.Invoke(action);

    public string Page => Screen.Describe();

    /// <summary>Back to Home with no modal page open and no dialog waiting.</summary>
    public void Home()
    {
        DismissDialogs();
        Host.Answers.Clear();
        Host.ShowPage(Run(() => new AppShell()));
        Type("show");
    }

    /// <summary>Answers every waiting dialog with its first button.</summary>
    public void DismissDialogs()
    {
        while (Host.HasPendingDialog)
            Type("");
    }

    /// <summary>Signs up a new user and logs in with it through the screens; returns its email.</summary>
    public string NewUser(string password = "secret123")
    {
        string email = "user" + Guid.NewGuid().ToString("N")[..8] + "@example.com";
        Home();
        Type("go LogIn", "tap Sign Up", "type FirstName Ann", "type LastName Pilot", "type Email " + email,
            "type Password " + password, "type Password1 " + password, "toggle IsTermsToggled", "tap Sign Up", "tap Log In");
        Home();
        return email;
    }

    /// <summary>The requests that the services received while the action ran.</summary>
    public List<string> RequestsDuring(Action action)
    {
        int before = Server.Requests.Count;
        action();
        return Server.Requests.Skip(before).ToList();
    }

    public void Dispose() => Server.DisposeAsync().AsTask().GetAwaiter().GetResult();
}

[CollectionDefinition("app")]
public sealed class AppCollection : ICollectionFixture<AppFixture>
{
}
