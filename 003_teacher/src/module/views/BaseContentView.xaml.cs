/*
 * Exposes the font sizes stored in Prefs as bindable properties on a view that binds to itself.
 * Derived sizes are computed from the stored ones. The view listens to Prefs font size events
 * while loaded, so its text follows changes made elsewhere.
 */
using Microsoft.Maui.Graphics;
using static System.Net.Mime.MediaTypeNames;

using Teacher.module.services;

namespace Teacher.module.views;

public partial class BaseContentView :ContentView
{
    public int mainFontSize
    {
        get
        {
            return Prefs.mainFontSize;
        }
        set
        {
            Prefs.mainFontSize = value;
            OnPropertyChanged("mainFontSize");
            OnPropertyChanged("macroFontSize");
        }
    }

    public int secondaryFontSize
    {
        get
        {
            return Prefs.secondaryFontSize;
        }
        set
        {
            Prefs.secondaryFontSize = value;
            OnPropertyChanged("secondaryFontSize");
            OnPropertyChanged("microFontSize");
        }
    }

    /// <summary>
    /// Truncated to about six sevenths of the secondary size, e.g. 14 gives 12.000002, which
    /// becomes 12.
    /// </summary>
    public int microFontSize
    {
        get
        {
            return ((int)(0.857143f * (float)Prefs.secondaryFontSize));
        }
    }

    /// <summary>
    /// Truncated to 1.0625 times the main size, e.g. 16 gives 17.
    /// </summary>
    public int macroFontSize
    {
        get
        {
            return ((int)(1.0625f * (float)Prefs.mainFontSize));
        }
    }

    public bool isAndroid
    {
        get
        {
            return DeviceInfo.Platform != DevicePlatform.iOS;
        }
    }


    public BaseContentView() : base()
    {
        // XAML bindings in the view and its children resolve against these properties.
        BindingContext = this;

        // Every font size change in Prefs updates this view and refreshes its derived sizes
        // while the view is attached.
        Prefs.onMainFontSizeChanged += HandleMainFontSizeChanged;
        Prefs.onSecondaryFontSizeChanged += HandleSecondaryFontSizeChanged;
        Loaded += HandleLoaded;
        Unloaded += HandleUnloaded;
    }

    /// <summary>
    /// Removing before adding keeps one subscription when the constructor's subscription is still
    /// in place or the view loads again. The four notifications show any size changed while the
    /// view was unloaded.
    /// </summary>
    private void HandleLoaded(object? sender, EventArgs e)
    {
        Prefs.onMainFontSizeChanged -= HandleMainFontSizeChanged;
        Prefs.onSecondaryFontSizeChanged -= HandleSecondaryFontSizeChanged;
        Prefs.onMainFontSizeChanged += HandleMainFontSizeChanged;
        Prefs.onSecondaryFontSizeChanged += HandleSecondaryFontSizeChanged;
        OnPropertyChanged("mainFontSize");
        OnPropertyChanged("macroFontSize");
        OnPropertyChanged("secondaryFontSize");
        OnPropertyChanged("microFontSize");
    }

    /// <summary>
    /// Detaching here stops Prefs from calling into a view that is no longer shown.
    /// </summary>
    private void HandleUnloaded(object? sender, EventArgs e)
    {
        Prefs.onMainFontSizeChanged -= HandleMainFontSizeChanged;
        Prefs.onSecondaryFontSizeChanged -= HandleSecondaryFontSizeChanged;
    }
    ~BaseContentView()
    {
        Prefs.onMainFontSizeChanged -= HandleMainFontSizeChanged;
        Prefs.onSecondaryFontSizeChanged -= HandleSecondaryFontSizeChanged;
    }

    /// <summary>
    /// Goes through the property setter, which writes the value back to Prefs and raises its
    /// notifications.
    /// </summary>
    private void HandleSecondaryFontSizeChanged(object? sender, EventArgs e)
    {
        secondaryFontSize = Prefs.secondaryFontSize;
        OnPropertyChanged("microFontSize");
    }

    private void HandleMainFontSizeChanged(object? sender, EventArgs e)
    {
        mainFontSize = Prefs.mainFontSize;
        OnPropertyChanged("macroFontSize");
    }
}
