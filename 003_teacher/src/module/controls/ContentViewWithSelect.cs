/*
 * Builds a tappable selection row in code: a border around a three-column grid holding two
 * overlapping check-mark images, an optional icon and a title label. The change callback of each
 * bindable property writes straight to the matching child control. A tap flips IsSelectedCheck,
 * and its two-way default mode carries the new value back to a bound source. Styles are looked up
 * by key in the application resources and stay null when absent.
 */
using Microsoft.Maui.Controls.Shapes;
using Teacher.module.extensions;

namespace Teacher.module.controls
{
    /// <summary>
    /// A selectable row: check mark, optional image and title. A tap switches IsSelectedCheck, which
    /// binds two-way.
    /// </summary>
    public class ContentViewWithSelect : ContentView
    {
        /// <summary>
        /// These callbacks run only when a value actually changes, so a property left at its
        /// default never reaches its child control.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(ContentViewWithSelect), null,
            propertyChanged: (b, o, n) => ((ContentViewWithSelect)b).m_title.Text = (string)n);

        /// <summary>
        /// Until a radius other than 0 is set, the border keeps whatever stroke shape its style
        /// gives it.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(ContentViewWithSelect), 0d,
            propertyChanged: (b, o, n) => ((ContentViewWithSelect)b).m_border.StrokeShape = new RoundRectangle { CornerRadius = (double)n });

        public static readonly BindableProperty ImageResourceProperty = BindableProperty.Create(nameof(ImageResource), typeof(string), typeof(ContentViewWithSelect), null,
            propertyChanged: (b, o, n) => ((ContentViewWithSelect)b).UpdateImage());

        public static readonly BindableProperty IsSelectedCheckProperty = BindableProperty.Create(nameof(IsSelectedCheck), typeof(bool), typeof(ContentViewWithSelect), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((ContentViewWithSelect)b).UpdateMarks());

        /// <summary>
        /// The callback does not fire for the default 14, so the constructor copies this value into
        /// the label directly.
        /// </summary>
        public static readonly BindableProperty TextFontSizeCheckProperty = BindableProperty.Create(nameof(TextFontSizeCheck), typeof(double), typeof(ContentViewWithSelect), 14d,
            propertyChanged: (b, o, n) => ((ContentViewWithSelect)b).m_title.FontSize = (double)n);

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public string ImageResource { get => (string)GetValue(ImageResourceProperty); set => SetValue(ImageResourceProperty, value); }
        public bool IsSelectedCheck { get => (bool)GetValue(IsSelectedCheckProperty); set => SetValue(IsSelectedCheckProperty, value); }
        public double TextFontSizeCheck { get => (double)GetValue(TextFontSizeCheckProperty); set => SetValue(TextFontSizeCheckProperty, value); }

        private readonly Border m_border;
        private readonly Image m_markOn;
        private readonly Image m_markOff;
        private readonly Image m_image;
        private readonly Label m_title;

        public ContentViewWithSelect()
        {
            // Both marks share column 0 and overlap; UpdateMarks keeps exactly one of them
            // visible.
            m_markOn = CreateImage("ico_mark_on.png", 20);
            m_markOff = CreateImage("ico_mark_off.png", 20);
            // Starts without a source; UpdateImage fills it in and hides it.
            m_image = CreateImage(null, 24);
            m_title = new Label { Style = FindStyle("MainTextLabel"), FontSize = TextFontSizeCheck, VerticalTextAlignment = TextAlignment.Center };

            var grid = new Grid { ColumnSpacing = 10 };
            // The two Auto columns fit the mark and the icon, and the Star column gives the title
            // the remaining width.
            grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
            grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
            grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            grid.Add(m_markOn, 0);
            grid.Add(m_markOff, 0);
            grid.Add(m_image, 1);
            grid.Add(m_title, 2);

            m_border = new Border { Style = FindStyle("CheckboxBorder"), Padding = 10, Content = grid };
            Content = m_border;

            // The property callbacks do not fire for default values, so the starting states are
            // set here; without this call both marks would show at first.
            UpdateImage();
            UpdateMarks();

            var tap = new TapGestureRecognizer();
            // The setter goes through SetValue, so UpdateMarks runs and a two-way binding receives
            // the flipped value.
            tap.Tapped += (s, e) => IsSelectedCheck = !IsSelectedCheck;
            GestureRecognizers.Add(tap);
        }

        private void UpdateMarks()
        {
            m_markOn.IsVisible = IsSelectedCheck;
            m_markOff.IsVisible = !IsSelectedCheck;
        }

        private void UpdateImage()
        {
            // A null resource clears the source, and a null or empty one hides the image, e.g. ""
            // leaves it invisible.
            m_image.Source = ImageResource == null ? null : (ImageSource)new ImageResourceExtension { Source = ImageResource }.ProvideValue(null);
            m_image.IsVisible = !string.IsNullOrEmpty(ImageResource);
        }

        private static Image CreateImage(string resource, double size)
        {
            return new Image
            {
                Style = FindStyle("MenuIconImage"),
                WidthRequest = size,
                HeightRequest = size,
                VerticalOptions = LayoutOptions.Center,
                Source = resource == null ? null : (ImageSource)new ImageResourceExtension { Source = resource }.ProvideValue(null)
            };
        }

        private static Style FindStyle(string key)
        {
            // Returns null when no application exists yet, when the key is missing, or when the
            // entry is not a Style; the control then keeps its default look.
            return Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value) ? value as Style : null;
        }
    }
}
