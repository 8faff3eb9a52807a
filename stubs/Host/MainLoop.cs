// Part of the iOS host stand-in: the app's main thread. Everything the app posts to its main
// thread (the dispatcher, MainThread, a SynchronizationContext) runs here, one item at a time.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace ObleVel.Host;

public sealed class MainLoop : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    readonly BlockingCollection<Action> queue = new();
    readonly Thread thread;
    int busy, delayed;
    DateTime lastActivity = DateTime.UtcNow;

    public MainLoop()
    {
        thread = new Thread(Run) { IsBackground = true, Name = "Main" };
        thread.Start();
    }

    public bool IsMainThread => Thread.CurrentThread == thread;

    /// <summary>True when nothing is queued or running and nothing ran for the given time.</summary>
    public bool IsQuiet(TimeSpan time) => queue.Count == 0 && Volatile.Read(ref busy) == 0 && Volatile.Read(ref delayed) == 0 && DateTime.UtcNow - lastActivity > time;

    void Run()
    {
        SetSynchronizationContext(this);
        foreach (var action in queue.GetConsumingEnumerable())
        {
            Interlocked.Increment(ref busy);
            try { action(); }
            catch (Exception e) { Console.WriteLine("[app error] " + e); }
            finally { lastActivity = DateTime.UtcNow; Interlocked.Decrement(ref busy); }
        }
    }

    public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));

    public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

    public override SynchronizationContext CreateCopy() => this;

    public void Enqueue(Action action)
    {
        lastActivity = DateTime.UtcNow;
        queue.Add(action);
    }

    /// <summary>Runs the function on the main thread and waits for its result.</summary>
    public T Invoke<T>(Func<T> function)
    {
        if (IsMainThread)
            return function();
        var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        Enqueue(() =>
        {
            try { done.SetResult(function()); }
            catch (Exception e) { done.SetException(e); }
        });
        return done.Task.GetAwaiter().GetResult();
    }

    public void Invoke(Action action) => Invoke(() => { action(); return 0; });

    // IDispatcher and IDispatcherProvider: the app's dispatcher is this loop.
    public IDispatcher GetForCurrentThread() => this;

    public bool IsDispatchRequired => !IsMainThread;

    public bool Dispatch(Action action)
    {
        Enqueue(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Interlocked.Increment(ref delayed);
        Task.Delay(delay).ContinueWith(_ =>
        {
            Enqueue(action);
            Interlocked.Decrement(ref delayed);
        });
        return true;
    }

    public IDispatcherTimer CreateTimer() => new LoopTimer(this);

    sealed class LoopTimer(MainLoop loop) : IDispatcherTimer
    {
        Timer timer;

        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => timer != null;
        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            timer = new Timer(_ => loop.Enqueue(() =>
            {
                if (!IsRunning) return;
                if (!IsRepeating) Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            timer?.Dispose();
            timer = null;
        }
    }
}

/// <summary>The animation ticker: fires on the main thread about 60 times a second while animations run.</summary>
public sealed class LoopTicker(MainLoop loop) : Microsoft.Maui.Animations.ITicker
{
    Timer timer;

    public bool IsRunning => timer != null;
    public bool SystemEnabled => true;
    public Action Fire { get; set; }
    public int MaxFps { get; set; } = 60;

    public void Start() => timer ??= new Timer(_ => loop.Enqueue(() => Fire?.Invoke()), null, 0, 1000 / MaxFps);

    public void Stop()
    {
        timer?.Dispose();
        timer = null;
    }
}
