/*
 * Shows a waiting message bound to its own text property. The popup is its own binding context, so
 * changing text refreshes the view. GetOptions supplies the overlay settings the popup is opened
 * with.
 */
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.LifecycleEvents;
using Microsoft.Maui.Controls.Shapes;
using CommunityToolkit.Maui;

namespace Teacher.module.views;

public partial class PleaseWaitPopup : BasePopup
{
    public PleaseWaitPopup()
    {
        this.InitializeComponent();
        this.BindingContext = this;
    }

    private string m_text;

    public string text
    {
        get { return m_text; }
        set
        {
            // Null becomes an empty string, so the bound view never receives null. The change
            // notification refreshes the displayed text.
            m_text = value ?? string.Empty;
            OnPropertyChanged(nameof(text));
        }
    }

    public PleaseWaitPopup(string initialText)
    {
        this.BackgroundColor = new Color(0, 0, 0, 220);
        this.HorizontalOptions = LayoutOptions.Fill;
        this.VerticalOptions = LayoutOptions.Fill;
        this.Padding = new Thickness(0);
        this.Margin = new Thickness(0);
        // Text is stored before the XAML loads. Bindings read it once BindingContext is set below.
        this.text = initialText;
        InitializeComponent();
        BindingContext = this;
    }

    public override CommunityToolkit.Maui.IPopupOptions GetOptions()
    {
        // Uses the same overlay color as the second constructor's background.
        return new CommunityToolkit.Maui.PopupOptions
        {
            PageOverlayColor = new Color(0, 0, 0, 220),        // почти чёрная заливка
            CanBeDismissedByTappingOutsideOfPopup = false,     // тап по фону ничего не делает
            BindingContext = this,
            Shadow = null,
            Shape = null
        };
    }

}
