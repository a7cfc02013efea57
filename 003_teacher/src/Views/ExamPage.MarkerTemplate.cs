/*
 * Builds in code the visual for one item on the exam page: a fixed 30 by 30 shadowed frame whose
 * scale and background color are bound to the item, holding a label bound to its text. Each call
 * creates a new frame, label and tap recognizer, so every item gets its own tap wiring to root's
 * OnItemTapped.
 */
using Newtonsoft.Json;
using teacher.module;
using teacher.module.Models;
using teacher.module.Services;
using teacher.module.Views;
using teacher.Services;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamPage : BaseContentPage
    {
        private sealed partial class ItemTemplateLoader
        {
            /// <summary>
            /// Binding paths resolve against each item's BindingContext; the remaining constants
            /// are resource keys and values parsed at load time.
            /// </summary>
            private const string ScaleBindingPath = "SCALE_PATH";
            private const string BackgroundBindingPath = "BACKGROUND_PATH";
            private const string TextBindingPath = "TEXT_PATH";
            private const string LabelStyleKey = "LABEL_STYLE_KEY";
            private const string LabelFontSize = "FONT_SIZE";
            private const string LabelHorizontalAlignment = "H_ALIGN";
            private const string LabelVerticalAlignment = "V_ALIGN";

            internal object LoadDataTemplate()
            {
                var frame = new Frame();
                frame.SetBinding(VisualElement.ScaleProperty, ScaleBindingPath);
                frame.HasShadow = true;
                frame.CornerRadius = 2f;
                frame.WidthRequest = 30d;
                frame.HeightRequest = 30d;
                frame.Padding = new Thickness(0d);
                frame.SetBinding(VisualElement.BackgroundColorProperty, BackgroundBindingPath);
                // Minimums equal the requests, so layout cannot shrink the cell below 30 by 30.
                frame.MinimumWidthRequest = 30d;
                frame.MinimumHeightRequest = 30d;

                var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                tap.Tapped += root.OnItemTapped;
                frame.GestureRecognizers.Add(tap);

                var label = new Label();
                label.SetBinding(Label.TextProperty, TextBindingPath);
                // Page resources win; otherwise the application dictionary is used, whose indexer
                // throws if the key is missing there too.
                label.Style = (Style)(root.Resources != null && root.Resources.TryGetValue(LabelStyleKey, out var style)
                    ? style
                    : Application.Current.Resources[LabelStyleKey]);
                // These strings are parsed with the same converters as XAML attributes, so a value
                // they cannot parse fails when the template loads.
                label.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString(LabelFontSize);
                label.HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString(LabelHorizontalAlignment);
                label.VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString(LabelVerticalAlignment);

                frame.Content = label;
                return frame;
            }
        }
    }
}
