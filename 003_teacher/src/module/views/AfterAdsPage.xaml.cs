/*
 * Shows a non-dismissable popup with the full-version advantages text after an ad, with a "no
 * thanks" button locked during a countdown. When the popup appears, it closes itself if the full
 * version or premium is already active. Otherwise Close is blocked until the "no thanks" handler
 * sets m_canClose. The buy handler opens the shop page.
 */
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Views;
using localization;
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.services;

namespace Teacher.module.views;

public partial class AfterAdsPage : BasePopup
{
    /// <summary>
    /// Gates Close; set to true only by the "no thanks" handler and the full-version check on
    /// appearing.
    /// </summary>
    private bool m_canClose;
    private readonly int m_seconds = 2;
    private string m_text = string.Empty;

    public string text
    {
        get => m_text;
        set
        {
            m_text = value;
            OnPropertyChanged(nameof(text));
        }
    }

    public AfterAdsPage(int duratioon)
    {
        InitializeComponent();
        text = ProjectSettings.fullVersionAdvantages;
        // Replaces the default of 2 seconds used for the countdown.
        m_seconds = duratioon;
        BindingContext = this;
        // Not awaited, so the constructor returns while the countdown keeps running.
        StartConfirmController();
    }

    void HandleTermsClick(object sender, EventArgs e)
    {
        (ApiManager.siteURL + "/terms-of-use/").OpenURL();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Dispatched so the purchase check and Close run after the base appearing logic has
        // finished.
        Dispatcher.Dispatch(() =>
        {
            if (Prefs.IsFullVersionOrPremium())
            {
                m_canClose = true;
                Close();
            }
        });
    }

    void HandleBuy(object sender, EventArgs e)
    {
        this.Call(1, () =>
        {
            Dispatcher.Dispatch(() =>
            {
                new ShopPage(true).Show();
            });
        });
    }

    public override async Task Close(CancellationToken token = default)
    {
        if (m_canClose is false)
        {
            // While closing is not allowed, this only waits for the base flag and returns without
            // closing.
            while (m_isTotalyClosed is false)
            {
                await Task.Delay(100);
            }
            return;
        }

        await base.Close(token);
    }

    void HandleNoThanks(object sender, EventArgs e)
    {
        this.Call(1, () =>
        {
            m_canClose = true;
            Close();
        });
    }

    async Task StartConfirmController()
    {
        buttonNoThanks.IsEnabled = false;
        var result = resendLabel.Text;
        var left = m_seconds;
        while (left > 0)
        {
            // Postfix decrement: with 3 seconds the label shows 3, 2, then 1, one per second,
            // before the original text is restored.
            resendLabel.Text = $"{result} ({left--} {Locales.generic_seconds_short})";
            await Task.Delay(TimeSpan.FromSeconds(1));
        }
        resendLabel.Text = result;
        buttonNoThanks.IsEnabled = true;
    }

    public override IPopupOptions GetOptions()
        => new PopupOptions()
        {
            PageOverlayColor = UIExtensions.GetColor("QuestionWindowBackground"),
            CanBeDismissedByTappingOutsideOfPopup = false,
            BindingContext = this,
            Shadow = null,
            Shape = null
        };
}
