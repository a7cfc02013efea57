using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Maui.Views;
using Teacher.module.services;

namespace Teacher.module.views;

/// <summary>
/// Base of the app's popups (dialogs, shop, login): Show puts the popup over the window's page and
/// completes once the popup is closed; PopupStack holds the open popups, newest last.
/// </summary>
public partial class BasePopup : Popup
{
    public static readonly List<BasePopup> PopupStack = new List<BasePopup>();

    public bool IsClosed { get; private set; }

    /// <summary>
    /// Set once the popup has left the screen, after IsClosed.
    /// </summary>
    protected bool m_isTotalyClosed;

    public int mainFontSize => Prefs.mainFontSize;
    public int secondaryFontSize => Prefs.secondaryFontSize;
    public int microFontSize => (int)(0.857143f * (float)Prefs.secondaryFontSize);
    public int macroFontSize => (int)(1.0625f * (float)Prefs.mainFontSize);
    public int hugeFontSize => (int)(1.25f * (float)Prefs.mainFontSize);
    public int imageSize => Prefs.imageSize;

    public bool isAndroid => DeviceInfo.Platform != DevicePlatform.iOS;
    public bool isLoggedIn => AccountService.isLoggedIn;

    bool m_inRussia;
    public bool inRussia
    {
        get => m_inRussia;
        set
        {
            m_inRussia = value;
            OnPropertyChanged(nameof(inRussia));
        }
    }

    /// <summary>
    /// Options the popup is shown with; null takes the defaults set in MauiProgram.
    /// </summary>
    public virtual IPopupOptions GetOptions() => null;

    protected virtual void OnAppearing() { }
    protected virtual void OnDisappearing() { }

    public async Task Show()
    {
        var page = Application.Current?.Windows.FirstOrDefault()?.Page;
        if (page == null)
            return;

        IsClosed = false;
        m_isTotalyClosed = false;
        PopupStack.Add(this);
        OnAppearing();
        try
        {
            await page.Navigation.ShowPopupAsync(this, GetOptions());
        }
        finally
        {
            MarkClosed();
            m_isTotalyClosed = true;
        }
    }

    public virtual async Task Close(CancellationToken token = default)
    {
        if (IsClosed)
            return;
        MarkClosed();
        await CloseAsync(token);
    }

    void MarkClosed()
    {
        if (IsClosed)
            return;
        IsClosed = true;
        PopupStack.Remove(this);
        OnDisappearing();
    }
}
