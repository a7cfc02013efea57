using FFImageLoading.Forms;
using teacher.Helpers;
using teacher.le_manok;
using teacher.module.ViewModels;
using teacher.module.Views;
using teacher.Services;
using teacher.Themes;
using teacher.Views;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThemesPage : BaseContentPage
    {
        /// <summary>
        /// Builds the navigation title view, an icon that runs nLfhylGUcd when tapped, and a
        /// collection view whose items come from the ls loader.
        /// </summary>
        private void InitializeComponent()
        {
            Style = (Style)Application.Current.Resources[OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(1739921119 ^ 1739921755)];
            StackLayout stackLayout = new StackLayout();
            stackLayout.Spacing = 10.0;
            stackLayout.Margin = new Thickness(0.0);
            stackLayout.Padding = (Thickness)Application.Current.Resources[OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(1866542386 - 1029927023) ^ 836604627)];
            stackLayout.Orientation = StackOrientation.Horizontal;
            stackLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            stackLayout.VerticalOptions = LayoutOptions.CenterAndExpand;
            StackLayout stackLayout2 = new StackLayout();
            stackLayout2.Spacing = 10.0;
            stackLayout2.Margin = new Thickness(0.0);
            stackLayout2.Padding = new Thickness(0.0, 0.0, 10.0, 0.0);
            stackLayout2.Orientation = StackOrientation.Horizontal;
            stackLayout2.HorizontalOptions = LayoutOptions.FillAndExpand;
            stackLayout2.VerticalOptions = LayoutOptions.CenterAndExpand;
            Label label = new Label();
            label.SetBinding(Label.TextProperty, new Binding(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(1346838267 << 3 ^ -2110203282)));
            label.SetValue(Label.FontSizeProperty, new FontSizeConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-908142245 ^ -908141499)));
            label.Style = (Style)Application.Current.Resources[OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-2037521662 ^ -2037518028)];
            label.SetValue(Label.VerticalTextAlignmentProperty, new TextAlignmentConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(-(542973849)) ^ -542972607)));
            label.SetValue(Label.HorizontalTextAlignmentProperty, new TextAlignmentConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-1425690911 ^ -1425691705)));
            label.HorizontalOptions = LayoutOptions.CenterAndExpand;
            label.VerticalOptions = LayoutOptions.Center;
            label.MaxLines = 2;
            label.LineBreakMode = LineBreakMode.TailTruncation;
            stackLayout2.Children.Add(label);
            stackLayout.Children.Add(stackLayout2);
            StackLayout stackLayout3 = new StackLayout();
            stackLayout3.Orientation = StackOrientation.Horizontal;
            stackLayout3.VerticalOptions = LayoutOptions.Center;
            stackLayout3.HorizontalOptions = LayoutOptions.End;
            stackLayout3.Spacing = 10.0;
            stackLayout3.Margin = new Thickness(0.0);
            stackLayout3.Padding = new Thickness(0.0);
            Image image = new Image();
            ImageResourceExtension imageResourceExtension = new ImageResourceExtension();
            imageResourceExtension.Source = OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(1756082723 << 6 ^ 720152312);
            image.Source = (ImageSource)((IMarkupExtension)imageResourceExtension).ProvideValue(null);
            TouchEffect.SetPressedScale(image, 0.9);
            image.SetDynamicResource(VisualElement.WidthRequestProperty, OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-1756480380 << 3 ^ -1166947672));
            image.SetDynamicResource(VisualElement.HeightRequestProperty, OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(-57296737 + 195188247) ^ 137895998));
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += nLfhylGUcd;
            image.GestureRecognizers.Add(tapGestureRecognizer);
            stackLayout3.Children.Add(image);
            stackLayout.Children.Add(stackLayout3);
            NavigationPage.SetTitleView(this, stackLayout);
            CollectionView collectionView = new CollectionView();
            collectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-1979712323 ^ -1979723243)));
            collectionView.VerticalOptions = LayoutOptions.FillAndExpand;
            collectionView.HorizontalOptions = LayoutOptions.FillAndExpand;
            collectionView.Margin = new Thickness(0.0, 5.0);
            DataTemplate dataTemplate = new DataTemplate();
            ls templateLoader = new ls();
            templateLoader.parentValues = new object[] { dataTemplate, collectionView, this };
            templateLoader.root = this;
            ((IDataTemplate)dataTemplate).LoadTemplate = templateLoader.LoadDataTemplate;
            collectionView.ItemTemplate = dataTemplate;
            Content = collectionView;
        }
    }
}
