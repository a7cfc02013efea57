// Stands in for the Android host of the app (what Android gives the app on a phone): it installs the
// Essentials services, runs the main-thread dispatcher (one thread looping over a queue, with a
// SynchronizationContext so awaits come back to it), and starts the app: MauiApp, Application and
// window with handlers and a MauiContext, and the window lifecycle that runs the app's OnStart.
using System.Collections.Concurrent;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace AndroidHost;

public static class Host
{
    static readonly HostDispatcher dispatcher = new();

    /// <summary>The folder that stands for the app's private storage on the phone.</summary>
    public static string DataFolder { get; private set; }

    /// <summary>The app package's files (Android assets): the app's Resources/Raw folder.</summary>
    public static string RawFolder { get; set; }

    /// <summary>The app assembly (for AppInfo); set by Start.</summary>
    public static Assembly AppAssembly { get; set; }

    /// <summary>The main-thread dispatcher.</summary>
    public static IDispatcher Dispatcher => dispatcher;

    /// <summary>The started app's window (after Start).</summary>
    public static Window Window { get; private set; }

    /// <summary>Exceptions that app code threw on the main thread outside Run's own work.</summary>
    public static List<Exception> Errors { get; } = new();

    /// <summary>
    /// Registers the host's Essentials services and the main-thread dispatcher (the calling thread is
    /// the main thread). App data lives under dataFolder; package files come from rawFolder (default:
    /// Resources/Raw beside the program).
    /// </summary>
    public static void Install(string dataFolder, string rawFolder = null)
    {
        DataFolder = Directory.CreateDirectory(dataFolder).FullName;
        RawFolder = rawFolder ?? Path.Combine(AppContext.BaseDirectory, "Resources", "Raw");
        var fileSystem = new HostFileSystem();
        // On Android LocalApplicationData is the app's files folder.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", fileSystem.AppDataDirectory);

        var launcher = new HostLauncher();
        SetInternal(typeof(Preferences), "SetDefault", new HostPreferences(Path.Combine(DataFolder, "preferences.json")));
        SetInternal(typeof(FileSystem), "SetCurrent", fileSystem);
        SetInternal(typeof(AppInfo), "SetCurrent", new HostAppInfo());
        SetInternal(typeof(VersionTracking), "SetDefault", null); // MAUI's own, made anew on these preferences
        SetInternal(typeof(DeviceInfo), "SetCurrent", new HostDeviceInfo());
        SetInternal(typeof(DeviceDisplay), "SetCurrent", new HostDeviceDisplay());
        SetInternal(typeof(Connectivity), "SetCurrent", new HostConnectivity());
        SetInternal(typeof(Launcher), "SetDefault", launcher);
        SetInternal(typeof(Browser), "SetDefault", launcher);
        SetInternal(typeof(Share), "SetDefault", launcher);
        SetInternal(typeof(Email), "SetDefault", launcher);
        SetInternal(typeof(Clipboard), "SetDefault", new HostClipboard());
        DependencyService.RegisterSingleton<Microsoft.Maui.Controls.Internals.IFontNamedSizeService>(new HostFontSizes());
        typeof(MainThread).GetMethod("SetCustomImplementation", BindingFlags.NonPublic | BindingFlags.Static)
            .Invoke(null, new object[] { (Func<bool>)(() => !dispatcher.IsDispatchRequired), (Action<Action>)(a => dispatcher.Dispatch(a)) });

        dispatcher.MainThread = Thread.CurrentThread;
        DispatcherProvider.SetCurrent(dispatcher);
    }

    static void SetInternal(Type type, string method, object value) =>
        type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { value });

    /// <summary>
    /// Starts the app as Android does: builds the MauiApp, gives the Application and its window handlers
    /// with a MauiContext, and raises Created and Activated (which run the app's OnStart).
    /// </summary>
    public static Window Start(Func<MauiApp> createApp)
    {
        AppAssembly ??= createApp.Method.DeclaringType?.Assembly;
        Window window = null;
        Run(() =>
        {
            var mauiApp = createApp();
            var context = new MauiContext(new HostServices(mauiApp.Services));
            var app = mauiApp.Services.GetRequiredService<IApplication>();
            new HostHandler<IApplication>().Attach(app, context);
            window = (Window)app.CreateWindow(new ActivationState(context));
            Window = window;
            // Every view that joins the window gets a handler, as shown views do on the phone.
            window.DescendantAdded += (s, e) => Attach(e.Element, context);
            new HostHandler<IWindow>().Attach(window, context);
            Attach(window.Page, context);
            ((IWindow)window).Created();
            ((IWindow)window).Activated();
            return Task.CompletedTask;
        });
        return window;
    }

    // Gives element and its descendants a handler with the window's MauiContext.
    internal static void Attach(Element element, IMauiContext context = null)
    {
        context ??= Window?.Handler?.MauiContext;
        if (element == null || context == null)
            return;
        if (element is VisualElement ve && ve.Handler == null)
        {
            new HostViewHandler().Attach(ve, context);
            // A shell shows its current content, made from its template if need be.
            if (element is Shell shell)
            {
                ShowContent(shell);
                shell.Navigated += (s, e) => ShowContent(shell);
            }
            if (element is CarouselView carousel)
                FollowCarousel(carousel);
        }
        foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            Attach(child, context);
    }

    // A carousel's platform view shows its first item, moves to the item asked for and reports the
    // item shown; with no platform that is done here.
    static void FollowCarousel(CarouselView carousel)
    {
        List<object> Items() => carousel.ItemsSource?.Cast<object>().ToList() ?? new();
        void ShowFirst()
        {
            if (carousel.CurrentItem == null && Items().FirstOrDefault() is { } first)
                carousel.CurrentItem = first;
        }
        carousel.ScrollToRequested += (s, e) =>
        {
            var items = Items();
            var i = e.Mode == ScrollToMode.Position ? e.Index : items.IndexOf(e.Item);
            if (i >= 0 && i < items.Count)
            {
                carousel.Position = i;
                carousel.CurrentItem = items[i];
            }
        };
        carousel.PropertyChanged += (s, e) =>
        {
            if (e.PropertyName == nameof(CarouselView.ItemsSource))
                ShowFirst();
        };
        ShowFirst();
    }

    static void ShowContent(Shell shell) =>
        (shell.CurrentItem?.CurrentItem?.CurrentItem as IShellContentController)?.GetOrCreateContent();

    /// <summary>Runs async app code on the main thread and pumps the dispatcher until it is done.</summary>
    public static void Run(Func<Task> work, int timeoutMs = 60000) => Run(async () => { await work(); return 0; }, timeoutMs);

    public static T Run<T>(Func<Task<T>> work, int timeoutMs = 60000)
    {
        Task<T> task = null;
        dispatcher.Dispatch(() =>
        {
            try { task = work(); }
            catch (Exception e) { task = Task.FromException<T>(e); }
        });
        var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
        dispatcher.Loop(() => task is { IsCompleted: true } || DateTime.UtcNow > end);
        if (task is not { IsCompleted: true })
            throw new TimeoutException("The work did not finish on the main thread in time.");
        return task.GetAwaiter().GetResult();
    }

    /// <summary>Pumps the dispatcher for the given time, so queued work and timers/delays go on.</summary>
    public static void Pump(TimeSpan time)
    {
        var end = DateTime.UtcNow + time;
        dispatcher.Loop(() => DateTime.UtcNow >= end);
    }

    /// <summary>Pumps until no work came for quietMs, or maxMs passed.</summary>
    public static void Settle(int quietMs = 300, int maxMs = 3000)
    {
        var end = DateTime.UtcNow.AddMilliseconds(maxMs);
        dispatcher.LastWork = DateTime.UtcNow;
        dispatcher.Loop(() => DateTime.UtcNow >= end || DateTime.UtcNow - dispatcher.LastWork > TimeSpan.FromMilliseconds(quietMs));
    }

    internal static void Report(Exception e)
    {
        while (e is TargetInvocationException or AggregateException && e.InnerException != null)
            e = e.InnerException;
        Errors.Add(e);
        Console.WriteLine($"error: {e.GetType().FullName}: {e.Message}");
    }
}

// The main thread's looper.
sealed class HostDispatcher : IDispatcher, IDispatcherProvider
{
    readonly BlockingCollection<Action> queue = new();
    public Thread MainThread;
    public DateTime LastWork;
    public readonly SynchronizationContext Context;

    public HostDispatcher() => Context = new HostContext(this);

    public bool IsDispatchRequired => Thread.CurrentThread != MainThread;

    public bool Dispatch(Action action)
    {
        queue.Add(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => queue.Add(action), TaskScheduler.Default);
        return true;
    }

    public IDispatcherTimer CreateTimer() => new HostTimer(this);

    // Every thread finds the main thread's dispatcher, as views made off it find it through the app.
    public IDispatcher GetForCurrentThread() => this;

    // Runs queued work on the calling thread (now the main thread) until done() says so.
    public void Loop(Func<bool> done)
    {
        MainThread = Thread.CurrentThread;
        var previous = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(Context);
        try
        {
            while (!done())
            {
                if (!queue.TryTake(out var action, 20))
                    continue;
                LastWork = DateTime.UtcNow;
                try { action(); }
                catch (Exception e) { Host.Report(e); }
            }
        }
        finally { SynchronizationContext.SetSynchronizationContext(previous); }
    }

    sealed class HostContext(HostDispatcher d) : SynchronizationContext
    {
        public override void Post(SendOrPostCallback callback, object state) => d.Dispatch(() => callback(state));

        public override void Send(SendOrPostCallback callback, object state)
        {
            if (!d.IsDispatchRequired)
            {
                callback(state);
                return;
            }
            var done = new TaskCompletionSource();
            d.Dispatch(() => { try { callback(state); done.SetResult(); } catch (Exception e) { done.SetException(e); } });
            done.Task.GetAwaiter().GetResult();
        }

        public override SynchronizationContext CreateCopy() => this;
    }
}

sealed class HostTimer(HostDispatcher dispatcher) : IDispatcherTimer
{
    Timer timer;

    public TimeSpan Interval { get; set; }
    public bool IsRepeating { get; set; } = true;
    public bool IsRunning { get; private set; }
    public event EventHandler Tick;

    public void Start()
    {
        if (IsRunning)
            return;
        IsRunning = true;
        var interval = Interval > TimeSpan.Zero ? Interval : TimeSpan.FromMilliseconds(1);
        timer = new Timer(_ => dispatcher.Dispatch(OnTick), null, interval, IsRepeating ? interval : Timeout.InfiniteTimeSpan);
    }

    void OnTick()
    {
        if (!IsRunning)
            return;
        if (!IsRepeating)
            Stop();
        Tick?.Invoke(this, EventArgs.Empty);
    }

    public void Stop()
    {
        IsRunning = false;
        timer?.Dispose();
        timer = null;
    }
}

// The handlers that Android's platform handlers stand in place of: they keep the MauiContext and have
// no platform view. A page stack's navigation request finishes on the next turn of the main loop.
sealed class HostHandler<T>() : ElementHandler<T, object>(new PropertyMapper<T, HostHandler<T>>()) where T : class, IElement
{
    protected override object CreatePlatformElement() => new();

    public void Attach(T element, IMauiContext context)
    {
        SetMauiContext(context);
        SetVirtualView(element);
    }
}

sealed class HostViewHandler() : ViewHandler<IView, object>(new PropertyMapper<IView, HostViewHandler>(), Commands)
{
    static readonly CommandMapper<IView, HostViewHandler> Commands = new()
    {
        ["RequestNavigation"] = (h, view, request) => Host.Dispatcher.Dispatch(() =>
            ((IStackNavigation)view).NavigationFinished(((NavigationRequest)request).NavigationStack)),
        // A web view here renders nothing and runs no script: its page counts as loaded at once,
        // and a script gives no value.
        ["EvaluateJavaScriptAsync"] = (h, view, request) =>
        {
            var script = (EvaluateJavaScriptAsyncRequest)request;
            script.SetResult(script.Script.Trim().TrimEnd(';') == "document.readyState" ? "complete" : null);
        },
    };

    protected override object CreatePlatformView() => new();

    public void Attach(IView view, IMauiContext context)
    {
        SetMauiContext(context);
        SetVirtualView(view);
    }
}

// The app's services, plus the platform's alert dialogs (shown on the text screen).
sealed class HostServices(IServiceProvider inner) : IServiceProvider, IKeyedServiceProvider
{
    public object GetService(Type serviceType) => inner.GetService(serviceType);

    public object GetKeyedService(Type serviceType, object serviceKey) => serviceKey switch
    {
        "Microsoft.Maui.Controls.DisplayAlert" when serviceType == typeof(Func<Page, AlertArguments, Task<bool>>) =>
            (Func<Page, AlertArguments, Task<bool>>)((page, a) => Screen.ShowDialog<bool>(a.Title, a.Message, null, null, a.Accept, a.Cancel)),
        "Microsoft.Maui.Controls.DisplayActionSheet" when serviceType == typeof(Func<Page, ActionSheetArguments, Task<string>>) =>
            (Func<Page, ActionSheetArguments, Task<string>>)((page, a) => Screen.ShowDialog<string>(a.Title, null, null, a.Buttons.Prepend(a.Destruction).ToArray(), null, a.Cancel)),
        "Microsoft.Maui.Controls.DisplayPrompt" when serviceType == typeof(Func<Page, PromptArguments, Task<string>>) =>
            (Func<Page, PromptArguments, Task<string>>)((page, a) => Screen.ShowDialog<string>(a.Title, a.Message, new Entry { Placeholder = a.Placeholder, Text = a.InitialValue }, null, a.Accept, a.Cancel)),
        _ => (inner as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey)
    };

    public object GetRequiredKeyedService(Type serviceType, object serviceKey) =>
        GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No service for {serviceType} ({serviceKey}).");
}
