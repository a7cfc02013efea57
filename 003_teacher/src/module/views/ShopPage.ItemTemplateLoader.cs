/*
 * Builds the views of one offer card in code, as a factory the carousel calls once per item, so
 * every item gets its own views. The card's binding context is the SellingItem, so text and
 * visibility follow its properties, while font sizes bind to the ShopPage itself. Most optional
 * lines hide themselves when their bound string is null or empty. Exactly one of the buy button
 * and the "owned" label shows, depending on isBuyed. Both buttons route their taps to the same
 * ShopPage handler.
 */
using CommunityToolkit.Maui.Converters;
using Teacher.module.viewModels;

namespace Teacher.module.views;

public partial class ShopPage : BasePopup, INavigationHandler
{
    /// <summary>
    /// Builds one offer card of the carousel from its SellingItem: name, term, feature lines, price
    /// and the buy button (or the owned mark, with the extra button and the payment wait).
    /// </summary>
    private sealed class ItemTemplateLoader
    {
        /// <summary>
        /// Must be set before LoadDataTemplate runs: styles, the description template, font-size
        /// sources and the tap handler all come from it.
        /// </summary>
        internal ShopPage root;

        /// <summary>
        /// Returns object so it can serve as a DataTemplate factory; each call makes a fresh tree
        /// of views.
        /// </summary>
        internal object LoadDataTemplate()
        {
            var nameLabel = NewLabel("MainTextLabel", "name", nameof(BasePopup.macroFontSize));
            nameLabel.FontAttributes = FontAttributes.Bold;
            var durationLabel = NewLabel("GreyLabel", "duration", nameof(BasePopup.secondaryFontSize));

            var descriptionLayout = new VerticalStackLayout { Margin = new Thickness(0, 10) };
            // Each description line is built by the ShopPage's own template, repeated once for
            // each entry of the item's descriptionList.
            BindableLayout.SetItemTemplate(descriptionLayout, root.CreateItemDescriptionTemplate());
            descriptionLayout.SetBinding(BindableLayout.ItemsSourceProperty, "descriptionList");

            var discontLabel = NewLabel("SecondaryTextLabel", "discontString", nameof(BasePopup.secondaryFontSize));
            // IsStringNotNullOrEmptyConverter hides the line while discontString is null or empty;
            // the timer and subtext lines below follow the same rule.
            discontLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("discontString", converter: new IsStringNotNullOrEmptyConverter()));
            var discontTimerLabel = NewLabel("GreyLabel", "discontTimer", nameof(BasePopup.secondaryFontSize));
            discontTimerLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("discontTimer", converter: new IsStringNotNullOrEmptyConverter()));

            var priceIndicator = new ActivityIndicator { HorizontalOptions = LayoutOptions.Center };
            priceIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "priceLoading");
            // The spinner is bound to priceLoading twice, for running and for visibility, so it
            // shows only while the price loads.
            priceIndicator.SetBinding(VisualElement.IsVisibleProperty, "priceLoading");
            var priceBeforeLabel = NewLabel("GreyLabel", "priceBefore", nameof(BasePopup.mainFontSize));
            priceBeforeLabel.TextDecorations = TextDecorations.Strikethrough;
            // The old, struck-through price depends only on its own text, not on priceLoading.
            priceBeforeLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("priceBefore", converter: new IsStringNotNullOrEmptyConverter()));
            var priceAfterLabel = NewLabel("MainTextLabel", "priceAfter", nameof(BasePopup.hugeFontSize));
            priceAfterLabel.FontAttributes = FontAttributes.Bold;
            // Hidden while priceLoading is true, whatever priceAfter holds: with priceLoading true
            // the spinner shows and this label does not.
            priceAfterLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("priceLoading", converter: new InvertedBoolConverter()));

            var buyButton = NewButton(localization.Locales.generic_buy);
            // This binding and the one on buyedLabel use the same isBuyed value, one inverted, so
            // only one of the two is ever visible.
            buyButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("isBuyed", converter: new InvertedBoolConverter()));
            var buyedLabel = NewLabel("MainTextLabel", null, nameof(BasePopup.mainFontSize));
            // Fixed literal, unlike the buy button's text, which comes from Locales.
            buyedLabel.Text = "Приобретено";
            buyedLabel.SetBinding(VisualElement.IsVisibleProperty, "isBuyed");
            var subtextLabel = NewLabel("GreyLabel", "buyButtonSubtext", nameof(BasePopup.microFontSize));
            subtextLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("buyButtonSubtext", converter: new IsStringNotNullOrEmptyConverter()));
            // Built with no text; the cast below works because NewButton always makes a Label its
            // Content, and that label is then bound to extraButtonText.
            var extraButton = NewButton(null);
            ((Label)extraButton.Content).SetBinding(Label.TextProperty, "extraButtonText");
            extraButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("extraButtonText", converter: new IsStringNotNullOrEmptyConverter()));

            var waitingLabel = NewLabel("GreyLabel", null, nameof(BasePopup.secondaryFontSize));
            waitingLabel.Text = "Ожидание оплаты...";
            var waitingLayout = new VerticalStackLayout { Spacing = 5 };
            waitingLayout.SetBinding(VisualElement.IsVisibleProperty, "showWaitingForPayment");
            // This spinner always runs; the whole block shows or hides through
            // showWaitingForPayment.
            waitingLayout.Children.Add(new ActivityIndicator { IsRunning = true, HorizontalOptions = LayoutOptions.Center });
            waitingLayout.Children.Add(waitingLabel);

            var cardLayout = new VerticalStackLayout { Spacing = 5 };
            // The array order is the top-to-bottom order on the card.
            foreach (var view in new View[] { nameLabel, durationLabel, descriptionLayout, discontLabel, discontTimerLabel, priceIndicator, priceBeforeLabel, priceAfterLabel, buyButton, buyedLabel, subtextLabel, extraButton, waitingLayout })
                cardLayout.Children.Add(view);

            // VerticalOptions Start keeps the card at its content height rather than stretching
            // it.
            return new Border
            {
                Margin = new Thickness(10),
                Padding = new Thickness(10),
                Style = (Style)root.FindShopResource("PageBorder"),
                VerticalOptions = LayoutOptions.Start,
                Content = cardLayout
            };
        }

        /// <summary>
        /// A centered label of the given style whose text follows the item's property and whose
        /// font size follows the popup's.
        /// </summary>
        private Label NewLabel(string style, string textPath, string fontSizePath)
        {
            var label = new Label
            {
                Style = (Style)root.FindShopResource(style),
                HorizontalOptions = LayoutOptions.Fill,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            // With a null path the caller sets Text itself, as the owned label, the waiting label
            // and the button labels do.
            if (textPath != null)
                label.SetBinding(Label.TextProperty, textPath);
            // Explicit source root, so font sizes come from the popup's size getters and not from
            // the item in the binding context.
            label.SetBinding(Label.FontSizeProperty, new Binding(fontSizePath, source: root));
            return label;
        }

        /// <summary>
        /// A button that hands the tap to HandleBuyInternalCodeClicked, which runs the item's onClick.
        /// </summary>
        private Border NewButton(string text)
        {
            var label = NewLabel("ButtonTextLabel", null, nameof(BasePopup.macroFontSize));
            label.Text = text;
            // Only the displayed text is uppercased; the bound or assigned value keeps its case.
            label.TextTransform = TextTransform.Uppercase;
            var button = new Border
            {
                Padding = new Thickness(10),
                Style = (Style)root.FindShopResource("TextButtonPrimaryInsideBorder"),
                HorizontalOptions = LayoutOptions.Fill,
                Content = label
            };
            var tap = new AnimatedTapBehavior { PressedScale = 0.99 };
            // Every button from this method, buy and extra alike, gets the same handler, so the
            // handler must tell them apart by its arguments.
            tap.Tapped += root.HandleBuyInternalCodeClicked;
            button.Behaviors.Add(tap);
            return button;
        }
    }
}
