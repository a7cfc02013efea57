/*
 * Builds, in code, the view for one exam card in the page's carousel, along with a helper that
 * looks up styles and converters by key. CreateExamCarouselItemView makes a scrollable card that
 * shows an optional image, the question text, hints for multi-answer questions, an "already
 * answered" notice, generated answer rows and two buttons that only show in debug mode. The view
 * holds no data of its own: each piece is bound by property path to the binding context the
 * carousel gives the item, and the `contentPage.*` paths reach page-wide settings such as font and
 * image sizes. Taps and binding-context changes go to the page's own handlers.
 */
namespace Teacher.module.views;

using Microcharts;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Text;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Storage;
using SkiaSharp;
using System.Linq.Expressions;
using System.Threading.Channels;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;

/// <summary>
/// Страница для прохождения карточек в формате обучения
/// </summary>
public partial class ExamPage : BaseContentPage, INavigationHandler
{
    /// <summary>
    /// Looks up a resource by key, first in this page's resources and then in the application's. It
    /// returns null when neither has the key, so callers that cast the result get a null style or
    /// converter rather than an exception. A resource of the wrong type makes their cast throw.
    /// </summary>
    private object FindTemplateResource(string key)
    {
        // The page is checked first, so a page-level resource overrides an application-level one
        // with the same key.
        if (this.Resources != null && this.Resources.TryGetValue(key, out var value))
        {
            return value;
        }
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    /// <summary>
    /// Returns a fresh view tree each time it is called, so it suits a carousel item template where
    /// every item needs its own controls. Children are added to contentStack in the order they
    /// appear on screen, from image down to the debug buttons.
    /// </summary>
    private View CreateExamCarouselItemView()
    {
        var itemScroll = new ScrollView
        {
            Orientation = ScrollOrientation.Vertical,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            VerticalScrollBarVisibility = ScrollBarVisibility.Always,
        };
        // Each item gets its own name scope, so the name "carouselItemScroll" can be registered
        // once per item without clashing with the same name on other items.
        var itemScope = new Microsoft.Maui.Controls.Internals.NameScope();
        Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(itemScroll, itemScope);
        ((Microsoft.Maui.Controls.Internals.INameScope)itemScope).RegisterName("carouselItemScroll", itemScroll);
        // StyleId is only filled in when nothing has set it. On a newly created ScrollView it is
        // normally null, so the name is applied.
        if (itemScroll.StyleId == null)
        {
            itemScroll.StyleId = "carouselItemScroll";
        }
        // The carousel reuses item views by swapping their binding context, and
        // ScrollViewBindingChanged runs on every such swap.
        itemScroll.BindingContextChanged += this.ScrollViewBindingChanged;

        var outerStack = new VerticalStackLayout
        {
            HorizontalOptions = LayoutOptions.Fill,
        };

        var cardBorder = new Border
        {
            Margin = new Thickness(7, 10, 7, 250),
            Padding = new Thickness(8),
            Style = (Style)this.FindTemplateResource("PageBorder"),
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
        };

        var cardGrid = new Grid
        {
            RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto)),
        };

        var contentStack = new VerticalStackLayout
        {
            Spacing = 5,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
        };

        var questionImage = new Image
        {
            HorizontalOptions = LayoutOptions.Fill,
            Aspect = Aspect.AspectFit,
        };
        // Binding paths resolve against the item's binding context: hasImage hides the image
        // entirely, and the height comes from the page-level imageSize setting.
        questionImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("hasImage"));
        questionImage.SetBinding(VisualElement.HeightRequestProperty, new Binding("contentPage.imageSize"));
        questionImage.SetBinding(Image.SourceProperty, new Binding("dataItem.getImage"));
        // Tapping the image dims it to 0.8 opacity while pressed and then calls ImageClickHandler.
        var imageTap = new AnimatedTapBehavior
        {
            PressedOpacity = 0.8,
        };
        imageTap.Tapped += this.ImageClickHandler;
        questionImage.Behaviors.Add(imageTap);
        contentStack.Children.Add(questionImage);

        var questionLabel = new Label
        {
            Padding = new Thickness(2, 0),
            Style = (Style)this.FindTemplateResource("MainTextLabel"),
            FontAttributes = FontAttributes.Bold,
            HorizontalOptions = LayoutOptions.Fill,
        };
        questionLabel.SetBinding(Label.FontSizeProperty, new Binding("contentPage.mainFontSize"));
        questionLabel.SetBinding(Label.TextProperty, new Binding("dataItem.question"));
        contentStack.Children.Add(questionLabel);

        var multipleAnswersStack = new VerticalStackLayout
        {
            HorizontalOptions = LayoutOptions.Fill,
        };
        // The hint block appears only for questions with multiple answers. Inside it, the hints
        // are also hidden once the question is fixed, through the inverted bool converter.
        multipleAnswersStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("hasMultipleAnswers"));

        var multipleAnswersHintStack = new VerticalStackLayout
        {
            Padding = new Thickness(20, 5, 20, 0),
            HorizontalOptions = LayoutOptions.Fill,
        };
        multipleAnswersHintStack.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("isFixed", converter: (IValueConverter)this.FindTemplateResource("InvertedBoolConverter")));

        var freeOrderLabel = new Label
        {
            Style = (Style)this.FindTemplateResource("GreyLabel"),
            Text = localization.Locales.carousel_multianswers_free,
            HorizontalTextAlignment = TextAlignment.Center,
        };
        // The free-order and ordered hints depend on the same flag, one inverted, so exactly one
        // of them shows. For example, with hasMultipleAnswers true, isFixed false and
        // considerAnswersOrder true, only the ordered hint is visible.
        freeOrderLabel.SetBinding(VisualElement.IsVisibleProperty,
            new Binding("considerAnswersOrder", converter: (IValueConverter)this.FindTemplateResource("InvertedBoolConverter")));
        freeOrderLabel.SetBinding(Label.FontSizeProperty, new Binding("contentPage.secondaryFontSize"));
        multipleAnswersHintStack.Children.Add(freeOrderLabel);

        var orderedLabel = new Label
        {
            Style = (Style)this.FindTemplateResource("GreyLabel"),
            Text = localization.Locales.carousel_multianswers_ordered,
            HorizontalTextAlignment = TextAlignment.Center,
        };
        orderedLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("considerAnswersOrder"));
        orderedLabel.SetBinding(Label.FontSizeProperty, new Binding("contentPage.secondaryFontSize"));
        multipleAnswersHintStack.Children.Add(orderedLabel);

        multipleAnswersStack.Children.Add(multipleAnswersHintStack);
        contentStack.Children.Add(multipleAnswersStack);

        var alreadyAnsweredLabel = new Label
        {
            Style = (Style)this.FindTemplateResource("GreyLabel"),
            Text = localization.Locales.exam_already_answered,
            HorizontalTextAlignment = TextAlignment.Center,
        };
        // This notice uses isFixed without inversion, the opposite of the hint block, so a fixed
        // question shows this notice in place of the hints.
        alreadyAnsweredLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("isFixed"));
        alreadyAnsweredLabel.SetBinding(Label.FontSizeProperty, new Binding("contentPage.secondaryFontSize"));
        contentStack.Children.Add(alreadyAnsweredLabel);

        var answersStack = new VerticalStackLayout
        {
            Spacing = 3,
            HorizontalOptions = LayoutOptions.Fill,
        };
        // The answer rows are generated from the answers collection with the answer template
        // (CreateAnswerItemTemplate), and an empty or null collection simply produces no rows.
        answersStack.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("answers"));
        // The template is built once per item view, and all answer rows of that item share it.
        BindableLayout.SetItemTemplate(answersStack, this.CreateAnswerItemTemplate());
        contentStack.Children.Add(answersStack);

        var cheatBorder = new Border
        {
            Padding = new Thickness(15),
            Style = (Style)this.FindTemplateResource("TextButtonPrimaryInsideBorder"),
            HorizontalOptions = LayoutOptions.Fill,
        };
        // Both this button and the one after it are tied to contentPage.isDebug, so neither
        // appears or can be tapped when that flag is false.
        cheatBorder.SetBinding(VisualElement.IsVisibleProperty, new Binding("contentPage.isDebug"));
        var cheatTap = new AnimatedTapBehavior
        {
            PressedScale = 0.99,
        };
        cheatTap.Tapped += this.HandleCheatClick;
        cheatBorder.Behaviors.Add(cheatTap);
        cheatBorder.Content = new Label
        {
            Style = (Style)this.FindTemplateResource("ButtonTextLabel"),
            FontSize = 16,
            Text = "Чит",
            VerticalOptions = LayoutOptions.Fill,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
        };
        contentStack.Children.Add(cheatBorder);

        var forceSuccessBorder = new Border
        {
            Padding = new Thickness(15),
            Style = (Style)this.FindTemplateResource("TextButtonPrimaryInsideBorder"),
            HorizontalOptions = LayoutOptions.Fill,
        };
        forceSuccessBorder.SetBinding(VisualElement.IsVisibleProperty, new Binding("contentPage.isDebug"));
        var forceSuccessTap = new AnimatedTapBehavior
        {
            PressedScale = 0.99,
        };
        forceSuccessTap.Tapped += this.HandleCheatForceSuccessClick;
        forceSuccessBorder.Behaviors.Add(forceSuccessTap);
        forceSuccessBorder.Content = new Label
        {
            Style = (Style)this.FindTemplateResource("ButtonTextLabel"),
            FontSize = 16,
            Text = "Завершить успехом",
            VerticalOptions = LayoutOptions.Fill,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
        };
        contentStack.Children.Add(forceSuccessBorder);

        // The grid has a single Auto row holding contentStack, so the card grows to the height of
        // its content, and the outer ScrollView scrolls when that is taller than the screen.
        cardGrid.Children.Add(contentStack);
        cardBorder.Content = cardGrid;
        outerStack.Children.Add(cardBorder);
        itemScroll.Content = outerStack;
        return itemScroll;
    }
}
