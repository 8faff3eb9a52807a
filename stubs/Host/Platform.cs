// Part of the iOS host stand-in: what an iOS device gives the app. Essentials members get the
// implementations that a device would (values it keeps go to a folder on disk; the browser, mail,
// text and photo picker print what the device would show), and the app runs on a main loop with a
// dispatcher, an animation ticker and dialogs answered from the input.
using System.Collections.Concurrent;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Animations;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Media;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;

namespace ObleVel.Host;

public sealed class AppHost
{
    readonly ConcurrentQueue<(TaskCompletionSource<string> Answer, string[] Choices)> pendingDialogs = new();

    public MainLoop Loop { get; } = new MainLoop();
    public TextWriter Output { get; }
    /// <summary>Answers given ahead for the next dialogs (a test's); the console answers the rest line by line.</summary>
    public ConcurrentQueue<string> Answers { get; } = new();
    public string DataFolder { get; }
    public Window Window { get; private set; }
    public bool QuitRequested { get; private set; }

    AppHost(string dataFolder, TextWriter output)
    {
        DataFolder = dataFolder;
        Output = output;
    }

    /// <summary>Registers the platform parts, builds the real app and opens its window.</summary>
    public static AppHost Start(string dataFolder, TextWriter output)
    {
        var host = new AppHost(dataFolder, output);
        Directory.CreateDirectory(dataFolder);
        host.CountRequests();
        host.RegisterPlatform();
        host.Loop.Invoke(host.OpenWindow);
        return host;
    }

    void RegisterPlatform()
    {
        DispatcherProvider.SetCurrent(Loop);
        SetInternal(typeof(Preferences), "SetDefault", new DevicePreferences(Path.Combine(DataFolder, "preferences.json")));
        SetInternal(typeof(SecureStorage), "SetDefault", new DeviceSecureStorage(Path.Combine(DataFolder, "securestorage.json")));
        SetInternal(typeof(FileSystem), "SetCurrent", new DeviceFileSystem(DataFolder));
        SetInternal(typeof(Browser), "SetDefault", new DeviceBrowser(this));
        SetInternal(typeof(Email), "SetDefault", new DeviceEmail(this));
        SetInternal(typeof(Sms), "SetDefault", new DeviceSms(this));
        SetInternal(typeof(AppInfo), "SetCurrent", new DeviceAppInfo());
        SetInternal(typeof(MediaPicker), "SetDefault", new DeviceMediaPicker(this));
        typeof(MainThread).GetMethod("SetCustomImplementation", BindingFlags.Static | BindingFlags.NonPublic)
            .Invoke(null, [(Func<bool>)(() => Loop.IsMainThread), (Action<Action>)Loop.Enqueue]);
    }

    static void SetInternal(Type type, string method, object implementation) =>
        type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, [implementation]);

    void OpenWindow()
    {
        var mauiApp = MauiProgram.CreateMauiApp();
        var extra = new ServiceCollection();
        extra.AddSingleton<IDispatcher>(Loop);
        extra.AddSingleton<IAnimationManager>(new AnimationManager(new LoopTicker(Loop)));
        extra.AddKeyedSingleton<Func<Page, AlertArguments, Task<bool>>>("Microsoft.Maui.Controls.DisplayAlert", (_, _) => ShowAlert);
        extra.AddKeyedSingleton<Func<Page, ActionSheetArguments, Task<string>>>("Microsoft.Maui.Controls.DisplayActionSheet", (_, _) => ShowActionSheet);
        var context = new MauiContext(new HostServices(extra.BuildServiceProvider(), mauiApp.Services));

        var app = (Application)mauiApp.Services.GetRequiredService<IApplication>();
        app.Handler = new BareHandler(context, command => { if (command is "Quit" or "Terminate") QuitRequested = true; });
        Window = (Window)((IApplication)app).CreateWindow(new ActivationState(context));
        Window.Handler = new BareHandler(context, null);
        SubscribeAlerts();
    }

    /// <summary>Shows another page in the window (a test's fresh start), its dialogs reaching the host.</summary>
    public void ShowPage(Page page) => Loop.Invoke(() =>
    {
        Window.Page = page;
        SubscribeAlerts();
    });

    void SubscribeAlerts()
    {
        var alertManager = typeof(Window).GetProperty("AlertManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Window);
        foreach (var method in new[] { "Unsubscribe", "Subscribe" })
            alertManager.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes).Invoke(alertManager, null);
        EnablePlatform(Window.Page);
    }

    /// <summary>Marks a page as shown on the platform, so that its dialogs reach the host.</summary>
    public static void EnablePlatform(Page page)
    {
        if (page != null)
            typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(page, true);
    }

    /// <summary>
    /// Nothing is drawn: the alert is printed and resolved by the next answer, true only when that
    /// answer equals the Accept text, whereas iOS shows a dialog.
    /// </summary>
    Task<bool> ShowAlert(Page page, AlertArguments args)
    {
        var buttons = new[] { args.Accept, args.Cancel }.Where(b => b != null).ToArray();
        return Ask($"[alert] {args.Title}: {args.Message} [{string.Join(" / ", buttons)}]", buttons)
            .ContinueWith(t => args.Accept != null && t.Result == args.Accept);
    }

    Task<string> ShowActionSheet(Page page, ActionSheetArguments args)
    {
        var buttons = args.Buttons.Append(args.Destruction).Append(args.Cancel).Where(b => b != null).ToArray();
        return Ask($"[action sheet] {args.Title} [{string.Join(" / ", buttons)}]", buttons);
    }

    /// <summary>Prints a question and answers it with the next answer line (empty: the first choice).</summary>
    public Task<string> Ask(string prompt, string[] choices)
    {
        Output.WriteLine(prompt);
        var answer = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
        if (Answers.TryDequeue(out var line))
            Answer(answer, line, choices);
        else
            pendingDialogs.Enqueue((answer, choices));
        return answer.Task;
    }

    public bool HasPendingDialog => !pendingDialogs.IsEmpty;

    public void AnswerDialog(string line)
    {
        if (pendingDialogs.TryDequeue(out var dialog))
            Answer(dialog.Answer, line, dialog.Choices);
    }

    void Answer(TaskCompletionSource<string> answer, string line, string[] choices)
    {
        string chosen = string.IsNullOrEmpty(line) ? choices.FirstOrDefault() ?? "" : line;
        Output.WriteLine("> " + chosen);
        answer.SetResult(chosen);
    }

    /// <summary>Waits until the main thread and the app's requests have been quiet for a moment, or a dialog waits.</summary>
    public void WaitQuiet(int quietMilliseconds = 300, int timeoutMilliseconds = 30000)
    {
        var quiet = TimeSpan.FromMilliseconds(quietMilliseconds);
        var end = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
        while (DateTime.UtcNow < end && !HasPendingDialog && !(Loop.IsQuiet(quiet) && RequestsQuiet(quiet)))
            Thread.Sleep(20);
    }

    // The app's HTTP requests under way, counted from HttpClient's own metrics.
    long activeRequests;
    DateTime lastRequestChange = DateTime.UtcNow;
    System.Diagnostics.Metrics.MeterListener requestListener;

    void CountRequests()
    {
        requestListener = new System.Diagnostics.Metrics.MeterListener
        {
            InstrumentPublished = (instrument, listener) =>
            {
                if (instrument.Meter.Name == "System.Net.Http" && instrument.Name == "http.client.active_requests")
                    listener.EnableMeasurementEvents(instrument);
            }
        };
        requestListener.SetMeasurementEventCallback<long>((_, change, _, _) =>
        {
            Interlocked.Add(ref activeRequests, change);
            lastRequestChange = DateTime.UtcNow;
        });
        requestListener.Start();
    }

    bool RequestsQuiet(TimeSpan time) => Interlocked.Read(ref activeRequests) == 0 && DateTime.UtcNow - lastRequestChange > time;

    sealed class HostServices(IServiceProvider host, IServiceProvider app) : IServiceProvider, IKeyedServiceProvider
    {
        public object GetService(Type serviceType) => host.GetService(serviceType) ?? app.GetService(serviceType);

        public object GetKeyedService(Type serviceType, object serviceKey) =>
            ((IKeyedServiceProvider)host).GetKeyedService(serviceType, serviceKey) ?? (app as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey);

        public object GetRequiredKeyedService(Type serviceType, object serviceKey) =>
            GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException("No service " + serviceType + " for " + serviceKey);
    }

    /// <summary>A handler with no platform view: it only carries the MauiContext and hands on commands.</summary>
    sealed class BareHandler(IMauiContext context, Action<string> onCommand) : IElementHandler
    {
        public object PlatformView => null;
        public IElement VirtualView { get; private set; }
        public IMauiContext MauiContext => context;
        /// <summary>
        /// This and UpdateValue do nothing, unlike a MAUI handler, which keeps the context and maps
        /// each property onto a platform view.
        /// </summary>
        public void SetMauiContext(IMauiContext mauiContext) { }
        public void SetVirtualView(IElement view) => VirtualView = view;
        public void UpdateValue(string property) { }
        public void Invoke(string command, object args = null) => onCommand?.Invoke(command);
        public void DisconnectHandler() => VirtualView = null;
    }

    // What a device keeps: preferences and secure storage, each a JSON file in the data folder.
    class DeviceStore(string path)
    {
        protected readonly object gate = new();

        protected Dictionary<string, string> Read() =>
            File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) : new();

        protected void Write(Dictionary<string, string> values) => File.WriteAllText(path, JsonConvert.SerializeObject(values, Formatting.Indented));
    }

    sealed class DevicePreferences(string path) : DeviceStore(path), IPreferences
    {
        static string Key(string key, string sharedName) => sharedName == null ? key : sharedName + "/" + key;

        public bool ContainsKey(string key, string sharedName = null) { lock (gate) return Read().ContainsKey(Key(key, sharedName)); }

        public void Remove(string key, string sharedName = null) { lock (gate) { var v = Read(); v.Remove(Key(key, sharedName)); Write(v); } }

        public void Clear(string sharedName = null) { lock (gate) Write(new()); }

        /// <summary>
        /// Stores any type as its JSON text, whereas MAUI Preferences accepts only a few simple
        /// types and throws NotSupportedException for the rest.
        /// </summary>
        public void Set<T>(string key, T value, string sharedName = null)
        {
            lock (gate) { var v = Read(); v[Key(key, sharedName)] = JsonConvert.SerializeObject(value); Write(v); }
        }

        public T Get<T>(string key, T defaultValue, string sharedName = null)
        {
            lock (gate) return Read().TryGetValue(Key(key, sharedName), out var json) ? JsonConvert.DeserializeObject<T>(json) : defaultValue;
        }
    }

    /// <summary>
    /// Keeps the values in a plain JSON file rather than the iOS keychain, and skips MAUI's checks
    /// that throw ArgumentNullException for a blank key or a null value.
    /// </summary>
    sealed class DeviceSecureStorage(string path) : DeviceStore(path), ISecureStorage
    {
        public Task<string> GetAsync(string key) { lock (gate) return Task.FromResult(Read().GetValueOrDefault(key)); }

        public Task SetAsync(string key, string value)
        {
            lock (gate) { var v = Read(); v[key] = value; Write(v); }
            return Task.CompletedTask;
        }

        public bool Remove(string key) { lock (gate) { var v = Read(); bool removed = v.Remove(key); Write(v); return removed; } }

        public void RemoveAll() { lock (gate) Write(new()); }
    }

    sealed class DeviceFileSystem(string folder) : IFileSystem
    {
        public string CacheDirectory => Directory.CreateDirectory(Path.Combine(folder, "Caches")).FullName;
        public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(folder, "Library")).FullName;
        public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));
        public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
    }

    sealed class DeviceBrowser(AppHost host) : IBrowser
    {
        /// <summary>
        /// Only prints the address and reports success; no browser opens and the launch options are
        /// ignored.
        /// </summary>
        public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            host.Output.WriteLine("[browser] opens " + uri);
            return Task.FromResult(true);
        }
    }

    sealed class DeviceEmail(AppHost host) : IEmail
    {
        public bool IsComposeSupported => true;

        /// <summary>
        /// Prints the message and returns at once, where iOS opens a mail composer.
        /// </summary>
        public Task ComposeAsync(EmailMessage message)
        {
            host.Output.WriteLine($"[mail] to {string.Join(", ", message.To ?? [])}: {message.Subject}: {message.Body}");
            return Task.CompletedTask;
        }
    }

    sealed class DeviceSms(AppHost host) : ISms
    {
        public bool IsComposeSupported => true;

        /// <summary>
        /// Prints the text and returns at once, where iOS opens the message composer.
        /// </summary>
        public Task ComposeAsync(SmsMessage message)
        {
            host.Output.WriteLine($"[text message] to {string.Join(", ", message.Recipients ?? [])}: {message.Body}");
            return Task.CompletedTask;
        }
    }

    sealed class DeviceAppInfo : IAppInfo
    {
        public string PackageName => "com.lormevia.oblevel";
        public string Name => "LormeVia";
        public string VersionString => "1.0";
        public Version Version => new(1, 0);
        public string BuildString => "1";
        /// <summary>
        /// Does nothing, where iOS opens the app's page in Settings.
        /// </summary>
        public void ShowSettingsUI() { }
        /// <summary>
        /// Always light, whereas a device reports the theme currently in use.
        /// </summary>
        public AppTheme RequestedTheme => AppTheme.Light;
        public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
        public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
    }

    /// <summary>The photo picker: the user answers with the path of a photo (empty: cancel).</summary>
    sealed class DeviceMediaPicker(AppHost host) : IMediaPicker
    {
        public bool IsCaptureSupported => false;

        /// <summary>
        /// Asks on the host's output instead of showing the photo library; a path with no file
        /// counts as a cancel and gives null, and the options are ignored.
        /// </summary>
        public async Task<FileResult> PickPhotoAsync(MediaPickerOptions options = null)
        {
            string path = await host.Ask("[photo picker] the path of a photo (empty: cancel)", [""]);
            return File.Exists(path) ? new FileResult(path) : null;
        }

        public async Task<List<FileResult>> PickPhotosAsync(MediaPickerOptions options = null) =>
            (await PickPhotoAsync(options)) is FileResult photo ? [photo] : [];

        /// <summary>
        /// Capture and video picking give nothing at once, where a device would show the camera or
        /// library.
        /// </summary>
        public Task<FileResult> CapturePhotoAsync(MediaPickerOptions options = null) => Task.FromResult<FileResult>(null);
        public Task<FileResult> PickVideoAsync(MediaPickerOptions options = null) => Task.FromResult<FileResult>(null);
        public Task<List<FileResult>> PickVideosAsync(MediaPickerOptions options = null) => Task.FromResult(new List<FileResult>());
        public Task<FileResult> CaptureVideoAsync(MediaPickerOptions options = null) => Task.FromResult<FileResult>(null);
    }
}
