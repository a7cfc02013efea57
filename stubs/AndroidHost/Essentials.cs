// Stands in for the Android host of the app (what Android gives the app on a phone): the Essentials
// services. Preferences live in a JSON file under the data folder, the app's files and cache folders
// too, the app package files come from the app's Resources/Raw folder, and what Android would open in
// another app (links, share sheet, mail) is printed instead.
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace AndroidHost;

// Shared preferences: { sharedName: { key: value } }, written through on every change.
sealed class HostPreferences : IPreferences
{
    readonly string file;
    readonly Dictionary<string, Dictionary<string, string>> all;

    public HostPreferences(string file)
    {
        this.file = file;
        all = File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(file))
            : new();
    }

    Dictionary<string, string> Shared(string sharedName)
    {
        lock (all)
        {
            if (!all.TryGetValue(sharedName ?? "", out var d))
                all[sharedName ?? ""] = d = new();
            return d;
        }
    }

    void Save()
    {
        lock (all)
            File.WriteAllText(file, JsonSerializer.Serialize(all, new JsonSerializerOptions { WriteIndented = true }));
    }

    public bool ContainsKey(string key, string sharedName = null)
    {
        lock (all) return Shared(sharedName).ContainsKey(key);
    }

    public void Remove(string key, string sharedName = null)
    {
        lock (all) Shared(sharedName).Remove(key);
        Save();
    }

    public void Clear(string sharedName = null)
    {
        lock (all) Shared(sharedName).Clear();
        Save();
    }

    public void Set<T>(string key, T value, string sharedName = null)
    {
        lock (all)
        {
            if (value == null)
                Shared(sharedName).Remove(key);
            else
                Shared(sharedName)[key] = value switch
                {
                    DateTime dt => dt.ToBinary().ToString(CultureInfo.InvariantCulture),
                    DateTimeOffset dto => dto.ToString("O", CultureInfo.InvariantCulture),
                    IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
                    _ => value.ToString()
                };
        }
        Save();
    }

    public T Get<T>(string key, T defaultValue, string sharedName = null)
    {
        string s;
        lock (all)
            if (!Shared(sharedName).TryGetValue(key, out s))
                return defaultValue;
        object v = typeof(T) == typeof(DateTime) ? DateTime.FromBinary(long.Parse(s, CultureInfo.InvariantCulture))
            : typeof(T) == typeof(DateTimeOffset) ? DateTimeOffset.Parse(s, CultureInfo.InvariantCulture)
            : Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture);
        return (T)v;
    }
}

sealed class HostFileSystem : IFileSystem
{
    public string CacheDirectory => Directory.CreateDirectory(Path.Combine(Host.DataFolder, "cache")).FullName;
    public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(Host.DataFolder, "files")).FullName;

    // The app package's assets: the app's own Resources/Raw files.
    public Task<Stream> OpenAppPackageFileAsync(string filename) =>
        Task.FromResult<Stream>(File.OpenRead(Path.Combine(Host.RawFolder, filename)));

    public Task<bool> AppPackageFileExistsAsync(string filename) =>
        Task.FromResult(File.Exists(Path.Combine(Host.RawFolder, filename)));
}

// Name and version as the app's manifest would give them: from the app assembly.
sealed class HostAppInfo : IAppInfo
{
    static Assembly App => Host.AppAssembly ?? Assembly.GetEntryAssembly();

    public string PackageName => App.GetName().Name.ToLowerInvariant();
    public string Name => App.GetCustomAttribute<AssemblyTitleAttribute>()?.Title ?? App.GetName().Name;
    public string VersionString => (App.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? "1.0").Split('+')[0];
    public Version Version => Version.TryParse(VersionString, out var v) ? v : new Version(1, 0);
    /// <summary>
    /// Fixed "1" in this stub, unlike MAUI on Android, which gives the package's version code.
    /// </summary>
    public string BuildString => "1";
    public void ShowSettingsUI() => Console.WriteLine("open: app settings");
    /// <summary>
    /// Always Light, unlike MAUI, which reports the system's current theme.
    /// </summary>
    public AppTheme RequestedTheme => AppTheme.Light;
    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
}

sealed class HostDeviceInfo : IDeviceInfo
{
    public string Model => "Android host";
    public string Manufacturer => "AndroidHost";
    public string Name => "Android host";
    public string VersionString => "14";
    public Version Version => new(14, 0);
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    public DeviceType DeviceType => DeviceType.Virtual;
}

// A phone-sized portrait screen that never turns.
sealed class HostDeviceDisplay : IDeviceDisplay
{
    public bool KeepScreenOn { get; set; }
    public DisplayInfo MainDisplayInfo => new(1080, 2400, 2.625, DisplayOrientation.Portrait, DisplayRotation.Rotation0, 60);
    public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged { add { } remove { } }
}

sealed class HostConnectivity : IConnectivity
{
    public IEnumerable<ConnectionProfile> ConnectionProfiles => new[] { ConnectionProfile.WiFi };
    /// <summary>
    /// Always Wi-Fi with internet, and ConnectivityChanged never fires, unlike MAUI on a device,
    /// which reports the current network and raises the event when it changes.
    /// </summary>
    public NetworkAccess NetworkAccess => NetworkAccess.Internet;
    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged { add { } remove { } }
}

// What would open in another app is printed.
sealed class HostLauncher : ILauncher, IBrowser, IShare, IEmail
{
    static Task<bool> Open(object what)
    {
        Console.WriteLine($"open: {what}");
        return Task.FromResult(true);
    }

    /// <summary>
    /// True for any URI, unlike MAUI's launcher, which checks whether an installed app can handle
    /// it.
    /// </summary>
    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);
    public Task<bool> OpenAsync(Uri uri) => Open(uri);
    public Task<bool> OpenAsync(OpenFileRequest request) => Open(request.File?.FullPath);
    public Task<bool> TryOpenAsync(Uri uri) => Open(uri);
    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options) => Open(uri);

    static Task Shared(params string[] parts)
    {
        Console.WriteLine("share: " + string.Join(" ", parts.Where(p => !string.IsNullOrEmpty(p))));
        return Task.CompletedTask;
    }

    public Task RequestAsync(ShareTextRequest request) => Shared(request.Subject, request.Text, request.Uri);
    public Task RequestAsync(ShareFileRequest request) => Shared(request.Title, request.File?.FullPath);
    public Task RequestAsync(ShareMultipleFilesRequest request) => Shared(request.Files?.Select(f => f.FullPath).Prepend(request.Title).ToArray());

    public bool IsComposeSupported => true;

    public Task ComposeAsync(EmailMessage message)
    {
        Console.WriteLine($"email: to {string.Join(", ", message?.To ?? new())}: {message?.Subject}: {message?.Body}");
        return Task.CompletedTask;
    }
}

sealed class HostClipboard : IClipboard
{
    string text;

    public bool HasText => !string.IsNullOrEmpty(text);

    public Task SetTextAsync(string text)
    {
        this.text = text;
        ClipboardContentChanged?.Invoke(this, EventArgs.Empty);
        return Task.CompletedTask;
    }

    public Task<string> GetTextAsync() => Task.FromResult(text);

    public event EventHandler<EventArgs> ClipboardContentChanged;
}

// Named font sizes (FontSize="Medium" and the like), in the sizes Android uses.
sealed class HostFontSizes : Microsoft.Maui.Controls.Internals.IFontNamedSizeService
{
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Small or NamedSize.Caption => 12,
        NamedSize.Medium or NamedSize.Subtitle => 16,
        NamedSize.Large => 22,
        NamedSize.Title => 24,
        _ => 14,
    };
}
