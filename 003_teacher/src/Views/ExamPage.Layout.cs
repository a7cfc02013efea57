/*
 * Builds the page's view tree in code: a title bar with an icon that can be tapped, a non-looping
 * carousel of questions, and a bottom panel with two tappable frames and a strip of markers.
 */
using number;
using System.Collections.Generic;
using System.Linq;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

using CarouselView = Xamarin.Forms.CarouselView;

namespace teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamPage : module.Views.BaseContentPage
    {
        /// <summary>
        /// Fields such as timerLabel and carouselView are assigned only at the end, so they stay
        /// unset until this method has run.
        /// </summary>
        private void InitializeComponent()
        {
            Title = OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(1346838267 << 3 ^ -2110239840);
            Style = (Style)Application.Current.Resources[OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(675929675 - -748877182) ^ 1424758707)];

            // Title bar
            var titleBar = new StackLayout
            {
                Spacing = 10d,
                Margin = new Thickness(0d)
            };
            titleBar.Padding = (Thickness)Application.Current.Resources[OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-1867047946 ^ -1867041306)];
            titleBar.Orientation = StackOrientation.Horizontal;
            titleBar.HorizontalOptions = LayoutOptions.FillAndExpand;
            titleBar.VerticalOptions = LayoutOptions.CenterAndExpand;

            var titleOuter = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            var titleInner = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 5d,
                Padding = new Thickness(0d, 10d, 0d, 5d)
            };

            var firstTitleLabel = new Label();
            firstTitleLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(455266964 ^ 1871698856 ^ 1957502440));
            firstTitleLabel.Text = OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-1979712323 ^ -1979767005);
            firstTitleLabel.VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(-373610759 + 1043745750) ^ 670136297));
            firstTitleLabel.HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(2116321894 ^ 2116323136));
            firstTitleLabel.Style = (Style)Application.Current.Resources[OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-267362650 ^ -267367280)];
            titleInner.Children.Add(firstTitleLabel);

            var counterLabel = new Label();
            counterLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(796938657 ^ 796935541));
            counterLabel.Text = "";
            counterLabel.VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(-(-379111380)) ^ 379110130));
            counterLabel.HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(1091571248 ^ 1091570454));
            counterLabel.Style = (Style)Application.Current.Resources[OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(715508031 ^ 715512585)];
            titleInner.Children.Add(counterLabel);

            var lastTitleLabel = new Label();
            lastTitleLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-1425690911 ^ -1425688011));
            lastTitleLabel.Text = OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(~-67282681 ^ 67272022);
            lastTitleLabel.VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-642820878 ^ -642821676));
            lastTitleLabel.HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(1467323251 ^ 1467323989));
            lastTitleLabel.Style = (Style)Application.Current.Resources[OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(1753948269 ^ 1753952859)];
            titleInner.Children.Add(lastTitleLabel);

            titleOuter.Children.Add(titleInner);
            titleBar.Children.Add(titleOuter);

            var iconStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Spacing = 10d,
                Margin = new Thickness(0d),
                Padding = new Thickness(0d)
            };

            var iconImage = new Image();
            var iconSource = new ImageResourceExtension
            {
                Source = OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-1633201165 ^ -1633190453)
            };
            iconImage.Source = (ImageSource)iconSource.ProvideValue(null);
            iconImage.SetValue(TouchEffect.PressedScaleProperty, 0.9);
            iconImage.SetDynamicResource(VisualElement.WidthRequestProperty, OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(1182226955 ^ 1182233731));
            iconImage.SetDynamicResource(VisualElement.HeightRequestProperty, OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(-(889586498)) ^ -889597386));
            var iconTap = new TapGestureRecognizer();
            iconTap.Tapped += Eo9iqpmHTl;
            iconImage.GestureRecognizers.Add(iconTap);
            iconStack.Children.Add(iconImage);

            titleBar.Children.Add(iconStack);
            NavigationPage.SetTitleView(this, titleBar);

            // Page content
            var rootLayout = new AbsoluteLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0d),
                Margin = new Thickness(0d)
            };

            var carouselStack = new StackLayout();
            AbsoluteLayout.SetLayoutFlags(carouselStack, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(carouselStack, new Rectangle(0d, 0d, 1d, 0.99));
            carouselStack.VerticalOptions = LayoutOptions.FillAndExpand;
            carouselStack.HorizontalOptions = LayoutOptions.FillAndExpand;
            carouselStack.Style = (Style)Application.Current.Resources[OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-1366183781 ^ -1366178793)];
            carouselStack.Spacing = 0d;
            carouselStack.Padding = new Thickness(0d);
            carouselStack.Margin = new Thickness(0d);

            var carousel = new CarouselView
            {
                Loop = false,
                Margin = new Thickness(0d)
            };
            carousel.SetBinding(ItemsView.ItemsSourceProperty, new Binding(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(-(-1225192911)) ^ 1225148117)));
            carousel.CurrentItemChanged += ItemChangedHandler;
            carousel.HorizontalScrollBarVisibility = ScrollBarVisibility.Always;
            carousel.ItemsUpdatingScrollMode = ItemsUpdatingScrollMode.KeepItemsInView;
            carousel.VerticalOptions = LayoutOptions.FillAndExpand;
            carousel.HorizontalOptions = LayoutOptions.FillAndExpand;

            var questionTemplate = new DataTemplate();
            var questionTemplateLoader = new QuestionTemplateLoader
            {
                parentValues = new object[] { questionTemplate, carousel, carouselStack, rootLayout, this },
                root = this
            };
            ((IDataTemplate)questionTemplate).LoadTemplate = questionTemplateLoader.LoadDataTemplate;
            carousel.ItemTemplate = questionTemplate;

            carouselStack.Children.Add(carousel);
            rootLayout.Children.Add(carouselStack);

            var bottomStack = new StackLayout();
            AbsoluteLayout.SetLayoutFlags(bottomStack, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(bottomStack, new Rectangle(0d, 0d, 1d, 1d));
            bottomStack.VerticalOptions = LayoutOptions.End;
            bottomStack.HorizontalOptions = LayoutOptions.FillAndExpand;
            bottomStack.Style = (Style)Application.Current.Resources[OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(420100083 >> 6 ^ 6568253)];

            var actionsStack = new StackLayout();
            actionsStack.Style = (Style)Application.Current.Resources[OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(-(889586498)) ^ -889590436)];
            actionsStack.Margin = new Thickness(0d, 10d, 0d, 0d);
            actionsStack.Padding = new Thickness(0d, 0d, 0d, 10d);
            actionsStack.Spacing = 0d;
            actionsStack.VerticalOptions = LayoutOptions.Center;
            actionsStack.HorizontalOptions = LayoutOptions.FillAndExpand;

            // First action button
            var firstButton = new Frame();
            firstButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(-(2106266297)) ^ -2106313245)));
            firstButton.HorizontalOptions = LayoutOptions.Center;
            firstButton.Margin = new Thickness(5d, 10d);
            firstButton.Padding = new Thickness(15d);
            firstButton.Style = (Style)Application.Current.Resources[OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(-(-605666616)) ^ 605663020)];
            var firstButtonShadow = new OnPlatform<bool>();
            firstButtonShadow.Platforms.Add(new On
            {
                Platform = new List<string> { OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(-1599193057 + 1390095369) ^ -209097736) },
                Value = OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-1756480380 << 3 ^ -1166944256)
            });
            firstButtonShadow.Platforms.Add(new On
            {
                Platform = new List<string> { OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-1340670395 >> 4 ^ -83791806) },
                Value = OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(715508031 ^ 715519249)
            });
            firstButton.HasShadow = (bool)firstButtonShadow;
            var firstButtonTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            firstButtonTap.Tapped += kQ2ioNr2uu;
            firstButton.GestureRecognizers.Add(firstButtonTap);

            var firstButtonLabel = new Label
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0d),
                Padding = new Thickness(0d)
            };
            firstButtonLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(-1495088818 + -683677740) ^ 2116201670));
            firstButtonLabel.HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(-(38996917)) ^ -38997651));
            firstButtonLabel.VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(~-1814353529 ^ 1814352734));
            firstButtonLabel.Style = (Style)Application.Current.Resources[OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(-(-646804056)) ^ 646799470)];
            firstButtonLabel.Text = OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(~-67282681 ^ 67266006);
            firstButton.Content = firstButtonLabel;
            actionsStack.Children.Add(firstButton);

            // Second action button
            var secondButton = new Frame();
            secondButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(~-1814353529 ^ 1814305082)));
            secondButton.HorizontalOptions = LayoutOptions.Center;
            secondButton.Margin = new Thickness(15d, 15d, 15d, 50d);
            secondButton.Padding = new Thickness(15d);
            secondButton.Style = (Style)Application.Current.Resources[OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-267362650 ^ -267367246)];
            var secondButtonShadow = new OnPlatform<bool>();
            secondButtonShadow.Platforms.Add(new On
            {
                Platform = new List<string> { OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-1633201165 ^ -1633201117) },
                Value = OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-1633201165 ^ -1633194029)
            });
            secondButtonShadow.Platforms.Add(new On
            {
                Platform = new List<string> { OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(1360247654 ^ 1360241856) },
                Value = OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(-103796834 + 55286152) ^ -48499448)
            });
            secondButton.HasShadow = (bool)secondButtonShadow;
            var secondButtonTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            secondButtonTap.Tapped += UksiWbaI8Q;
            secondButton.GestureRecognizers.Add(secondButtonTap);

            var secondButtonLabel = new Label
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0d),
                Padding = new Thickness(0d)
            };
            secondButtonLabel.FontSize = (double)new FontSizeConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(1499549373 ^ 1499548505));
            secondButtonLabel.HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(1346766746 >> 4 ^ 84174175));
            secondButtonLabel.VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(281900178 ^ 1073561523 ^ 791694855));
            secondButtonLabel.Style = (Style)Application.Current.Resources[OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(-1633201165 ^ -1633205819)];
            secondButtonLabel.Text = OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(1753948269 ^ 1753946981);
            secondButton.Content = secondButtonLabel;
            actionsStack.Children.Add(secondButton);

            // Question markers strip
            var markersScroll = new ScrollView { IsClippedToBounds = true };
            markersScroll.SetBinding(VisualElement.IsVisibleProperty, new Binding(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(1912839907 << 6 ^ -2132314238), converter: new InvertedBoolConverter()));
            markersScroll.HorizontalOptions = LayoutOptions.FillAndExpand;
            markersScroll.VerticalOptions = LayoutOptions.FillAndExpand;
            markersScroll.Orientation = ScrollOrientation.Horizontal;

            var markersStack = new StackLayout();
            markersStack.SetBinding(BindableLayout.ItemsSourceProperty, new Binding(OxUwBBHP2Gmh1c4Ki8d.NI3uGwH3EDFpdO2YoZM.tnvAvmMu24(unchecked(641653531 + -2119365198) ^ -1477747753)));
            markersStack.Orientation = StackOrientation.Horizontal;
            markersStack.Spacing = 6d;
            markersStack.Padding = new Thickness(10d);
            markersStack.Margin = new Thickness(0d);
            markersStack.VerticalOptions = LayoutOptions.Center;
            markersStack.HorizontalOptions = LayoutOptions.Center;
            markersStack.HeightRequest = 40d;

            var markerTemplate = new DataTemplate();
            var markerTemplateLoader = new MarkerTemplateLoader
            {
                parentValues = new object[] { markerTemplate, markersStack, markersScroll, actionsStack, bottomStack, rootLayout, this },
                root = this
            };
            ((IDataTemplate)markerTemplate).LoadTemplate = markerTemplateLoader.LoadDataTemplate;
            BindableLayout.SetItemTemplate(markersStack, markerTemplate);

            markersScroll.Content = markersStack;
            actionsStack.Children.Add(markersScroll);
            bottomStack.Children.Add(actionsStack);
            rootLayout.Children.Add(bottomStack);

            timerLabel = counterLabel;
            carouselView = carousel;
            S9plxF4sVw = firstButton;
            a1Rl40VmZh = secondButton;
            examScroll = markersScroll;

            Content = rootLayout;
        }
    }
}
