/*
 * Builds the exam result page in code, showing pass or fail texts according to the bound
 * examPassed flag, with tap targets below.
 */
using CommunityToolkit.Maui.Converters;
using localization;
using Microsoft.Maui.Controls;
using Teacher.module.views;

namespace Teacher.Views
{
    public partial class ExamResult : BaseContentPage
    {
        private void InitializeComponent()
        {
            Title = Locales.generic_exam;
            Style = GetStyle("PageContentStyle");

            var scrollView = new ScrollView();
            scrollView.Orientation = ScrollOrientation.Vertical;
            scrollView.VerticalOptions = LayoutOptions.FillAndExpand;
            scrollView.HorizontalOptions = LayoutOptions.FillAndExpand;
            scrollView.Padding = new Thickness(0);
            scrollView.Margin = new Thickness(0);

            var contentLayout = new StackLayout();
            contentLayout.VerticalOptions = LayoutOptions.Center;
            contentLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            contentLayout.Spacing = 0;
            contentLayout.Padding = new Thickness(0);
            contentLayout.Margin = new Thickness(0);

            var headerLayout = new StackLayout();
            headerLayout.Spacing = 0;
            headerLayout.Padding = new Thickness(0, 20, 0, 20);
            headerLayout.Margin = new Thickness(0);
            headerLayout.Style = GetStyle("HeaderLayoutStyle");

            var vocabularyLabel = new Label();
            vocabularyLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("examPassed"));
            vocabularyLabel.Style = GetStyle("VisibleHeaderLabelStyle");
            vocabularyLabel.FontAttributes = FontAttributes.Italic;
            vocabularyLabel.HorizontalTextAlignment = TextAlignment.Center;
            vocabularyLabel.VerticalTextAlignment = TextAlignment.Center;
            vocabularyLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Small");
            vocabularyLabel.Padding = new Thickness(0, 0, 0, 0);
            vocabularyLabel.Text = Locales.generic_passed;
            headerLayout.Children.Add(vocabularyLabel);

            var readingLabel = new Label();
            readingLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("examPassed", converter: new InvertedBoolConverter()));
            readingLabel.Style = GetStyle("HiddenHeaderLabelStyle");
            readingLabel.FontAttributes = FontAttributes.Italic;
            readingLabel.HorizontalTextAlignment = TextAlignment.Center;
            readingLabel.VerticalTextAlignment = TextAlignment.Center;
            readingLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Small");
            readingLabel.Padding = new Thickness(0, 0, 0, 0);
            readingLabel.Text = Locales.generic_exam;
            readingLabel.Margin = new Thickness(0);
            headerLayout.Children.Add(readingLabel);

            var titleLabel = new Label();
            titleLabel.Style = GetStyle("NormalTextFontFamil");
            titleLabel.HorizontalTextAlignment = TextAlignment.Center;
            titleLabel.VerticalTextAlignment = TextAlignment.Center;
            titleLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Large");
            titleLabel.Padding = new Thickness(40, -2, 40, 13);
            titleLabel.Margin = new Thickness(0);
            titleLabel.SetBinding(Label.TextProperty, new Binding("timeTotals"));
            headerLayout.Children.Add(titleLabel);

            var imageLabel = new Label();
            imageLabel.Style = GetStyle("ImageLabelStyle");
            imageLabel.HorizontalTextAlignment = TextAlignment.Center;
            imageLabel.VerticalTextAlignment = TextAlignment.Center;
            imageLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Large");
            imageLabel.Padding = new Thickness(40, 0, 40, 0);
            imageLabel.LineHeight = 1.25;
            imageLabel.SetBinding(Label.TextProperty, new Binding("errorsText"));
            headerLayout.Children.Add(imageLabel);
            contentLayout.Children.Add(headerLayout);

            var resultLayout = new StackLayout();
            resultLayout.Spacing = 0;
            resultLayout.Padding = new Thickness(0, 20, 0, 20);
            resultLayout.Margin = new Thickness(0);

            var readingHeaderLabel = new Label();
            readingHeaderLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("examPassed"));
            readingHeaderLabel.Style = GetStyle("NormalTextFontFamil");
            readingHeaderLabel.HorizontalTextAlignment = TextAlignment.Center;
            readingHeaderLabel.VerticalTextAlignment = TextAlignment.Center;
            readingHeaderLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            readingHeaderLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Title");
            readingHeaderLabel.FontAttributes = FontAttributes.Italic;
            readingHeaderLabel.Padding = new Thickness(0, 20, 0, 0);
            readingHeaderLabel.Text = Locales.exam_results_congrats;
            resultLayout.Children.Add(readingHeaderLabel);

            var readingResultLabel = new Label();
            readingResultLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("examPassed"));
            readingResultLabel.Style = GetStyle("NormalTextFontFamil");
            readingResultLabel.HorizontalTextAlignment = TextAlignment.Center;
            readingResultLabel.VerticalTextAlignment = TextAlignment.Center;
            readingResultLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            readingResultLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Medium");
            readingResultLabel.Padding = new Thickness(40, 0, 40, 40);
            readingResultLabel.Text = Locales.exam_results_congrats2;
            resultLayout.Children.Add(readingResultLabel);

            var resultHeaderLabel = new Label();
            resultHeaderLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("examPassed", converter: new InvertedBoolConverter()));
            resultHeaderLabel.Style = GetStyle("NormalTextFontFamil");
            resultHeaderLabel.HorizontalTextAlignment = TextAlignment.Center;
            resultHeaderLabel.VerticalTextAlignment = TextAlignment.Center;
            resultHeaderLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            resultHeaderLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Subtitle");
            resultHeaderLabel.FontAttributes = FontAttributes.Italic;
            resultHeaderLabel.Padding = new Thickness(0, 20, 0, 0);
            resultHeaderLabel.Text = Locales.exam_results_failed;
            resultLayout.Children.Add(resultHeaderLabel);

            var adviceLabel = new Label();
            adviceLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("examPassed", converter: new InvertedBoolConverter()));
            adviceLabel.Style = GetStyle("NormalTextFontFamil");
            adviceLabel.HorizontalTextAlignment = TextAlignment.Center;
            adviceLabel.VerticalTextAlignment = TextAlignment.Center;
            adviceLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            adviceLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Medium");
            adviceLabel.Padding = new Thickness(40, 0, 40, 40);
            adviceLabel.Text = Locales.exam_results_failed2;
            resultLayout.Children.Add(adviceLabel);
            contentLayout.Children.Add(resultLayout);

            var buttonLayout = new StackLayout();
            buttonLayout.HorizontalOptions = LayoutOptions.Center;
            buttonLayout.Spacing = 20;
            buttonLayout.Padding = new Thickness(0);

            var resultFrame = new Frame();
            resultFrame.Margin = new Thickness(10, 0, 10, 0);
            resultFrame.Padding = new Thickness(15);
            resultFrame.Style = GetStyle("ResultFrameStyle");
            var resultTap = new TapGestureRecognizer();
            resultTap.NumberOfTapsRequired = 1;
            resultTap.Tapped += (sender, e) => buttonAskForShowErrorsTapped();
            resultFrame.GestureRecognizers.Add(resultTap);

            var resultFrameLabel = new Label();
            resultFrameLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Medium");
            resultFrameLabel.HorizontalTextAlignment = TextAlignment.Center;
            resultFrameLabel.VerticalTextAlignment = TextAlignment.Center;
            resultFrameLabel.Style = GetStyle("SecondaryTextFontFamil");
            resultFrameLabel.Text = Locales.exam_results_protocol;
            resultFrame.Content = resultFrameLabel;
            buttonLayout.Children.Add(resultFrame);

            var againFrame = new Frame();
            againFrame.Style = GetStyle("ButtonFrameStyle");
            againFrame.WidthRequest = 240;
            againFrame.Margin = new Thickness(10, 0, 10, 0);
            var againTap = new TapGestureRecognizer();
            againTap.NumberOfTapsRequired = 1;
            againTap.Tapped += Retry;
            againFrame.GestureRecognizers.Add(againTap);

            var againLabel = new Label();
            againLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Medium");
            againLabel.HorizontalTextAlignment = TextAlignment.Center;
            againLabel.VerticalTextAlignment = TextAlignment.Center;
            againLabel.Style = GetStyle("SecondaryTextFontFamil");
            againLabel.Text = Locales.exam_results_new_btn;
            againFrame.Content = againLabel;
            buttonLayout.Children.Add(againFrame);
            contentLayout.Children.Add(buttonLayout);

            var backLabel = new Label();
            backLabel.Text = Locales.generic_back;
            backLabel.Padding = new Thickness(10, 20, 10, 50);
            backLabel.Style = GetStyle("NormalTextFontFamil");
            backLabel.HorizontalTextAlignment = TextAlignment.Center;
            backLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString("Body");
            var backTap = new TapGestureRecognizer();
            backTap.NumberOfTapsRequired = 1;
            backTap.Tapped += BackToMenu;
            backLabel.GestureRecognizers.Add(backTap);
            contentLayout.Children.Add(backLabel);

            scrollView.Content = contentLayout;
            Content = scrollView;
        }

        private Style GetStyle(string key)
        {
            // Page resources are checked first; if the key is missing there, the application-wide
            // dictionary is used instead.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }
    }
}
