using Xamarin.Forms;
using System.Collections.Generic;
using Xamarin.Forms.Xaml;
using teacher.module.Views;
using teacher.module.Network;
using Newtonsoft.Json;
using teacher.module.Models;
using System.Net.Http;
using teacher.Models;
using Acr.UserDialogs;
using teacher.module;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.CommunityToolkit.Converters;
using teacher.Modules;

namespace teacher.Views
{
    public partial class ErrorsPage : BaseContentPage
    {
        /// <summary>
        /// Builds the page in code: title view with two tappable icons, info banner, filter picker,
        /// empty-state label, then the error list.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "Ошибки приложения";
            Style = (Style)Application.Current.Resources[(string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("تمBltE0Up8PhtvgG±KhÓ×")];

            var titleView = new StackLayout
            {
                Spacing = 10d,
                Margin = new Thickness(0),
                Padding = (Thickness)Application.Current.Resources[(string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("¼ü·¢¯ÿìøÇäÝëý´")],
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var titleTextLayout = new StackLayout
            {
                Spacing = 10d,
                Margin = new Thickness(0),
                Padding = new Thickness(0, 0, 10, 0),
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var titleLabel = new Label();
            titleLabel.SetBinding(Label.TextProperty, (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("ÏçüQXZÙyD"));
            titleLabel.FontSize = 14d;
            titleLabel.Style = (Style)Application.Current.Resources[(string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("T ¶ª¾®¯à°§¹´ÊßËï¼¨ËÆäÏæð´÷ûòY¹ñ¼1[Þ")];
            titleLabel.VerticalTextAlignment = TextAlignment.Center;
            titleLabel.HorizontalTextAlignment = TextAlignment.Start;
            titleLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            titleLabel.VerticalOptions = LayoutOptions.Center;
            titleLabel.MaxLines = 2;
            titleLabel.LineBreakMode = LineBreakMode.TailTruncation;
            titleTextLayout.Children.Add(titleLabel);
            titleView.Children.Add(titleTextLayout);

            var titleIconsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                Spacing = 10d,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };

            var firstTitleIcon = new Image();
            firstTitleIcon.Source = (ImageSource)((IMarkupExtension)new teacher.Modules.ImageResourceExtension
            {
                Source = (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("­Ñ:=¤Ë6EÉ\r¾çñö*¦ÈôÂ×æ®å]")
            }).ProvideValue(null);
            firstTitleIcon.SetValue(TouchEffect.PressedScaleProperty, 0.9d);
            firstTitleIcon.SetDynamicResource(VisualElement.WidthRequestProperty, (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("\rwÉ¨\'D6ÁÚü§ÿn÷oò\0 "));
            firstTitleIcon.SetDynamicResource(VisualElement.HeightRequestProperty, (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("\rwÉ¨\'D6ÁÚü§ÿn÷oò\0 "));
            var firstTitleIconTap = new TapGestureRecognizer();
            firstTitleIconTap.Tapped += OnFirstTitleIconTapped;
            firstTitleIcon.GestureRecognizers.Add(firstTitleIconTap);
            titleIconsLayout.Children.Add(firstTitleIcon);

            var secondTitleIcon = new Image();
            secondTitleIcon.Source = (ImageSource)((IMarkupExtension)new teacher.Modules.ImageResourceExtension
            {
                Source = (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("GÞNú@ÝæÌGV Ý±ì­")
            }).ProvideValue(null);
            secondTitleIcon.Margin = new Thickness(8, 0, 0, 0);
            secondTitleIcon.SetValue(TouchEffect.PressedScaleProperty, 0.9d);
            secondTitleIcon.WidthRequest = 12d;
            secondTitleIcon.SetDynamicResource(VisualElement.HeightRequestProperty, (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("N¶þÇ­¦øî½4û1ÿÐØÊÙÈÖüçס°úÀòûÇâäÜ"));
            var secondTitleIconTap = new TapGestureRecognizer();
            secondTitleIconTap.Tapped += OnSecondTitleIconTapped;
            secondTitleIcon.GestureRecognizers.Add(secondTitleIconTap);
            titleIconsLayout.Children.Add(secondTitleIcon);
            titleView.Children.Add(titleIconsLayout);
            NavigationPage.SetTitleView(this, titleView);

            var rootLayout = new StackLayout();
            rootLayout.Style = (Style)Application.Current.Resources[(string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("\u001A¦\0: µÎ \rôºõ©7V®»Ðß¯ýÍÁ¹ÞÿÉóÝÿÞÚ")];
            rootLayout.VerticalOptions = LayoutOptions.FillAndExpand;
            rootLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            rootLayout.Margin = new Thickness(0);
            rootLayout.Spacing = 0d;
            rootLayout.Padding = new Thickness(0);

            var infoLayout = new StackLayout();
            infoLayout.SetBinding(VisualElement.IsVisibleProperty, (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("ÈçîÞ\\ÙññÞâù"));
            infoLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            infoLayout.VerticalOptions = LayoutOptions.Start;
            infoLayout.Padding = new Thickness(0);
            infoLayout.Margin = new Thickness(0);
            infoLayout.Spacing = 0d;
            infoLayout.Style = (Style)Application.Current.Resources[(string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("\u001A¦\0: µÎ \rûªü·ñädV8íÖíîµÒ")];

            var infoFrame = new Frame();
            infoFrame.Style = (Style)Application.Current.Resources[(string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("\\ãÿïÆúßùïõ®ôöèáêÖãàÒ¿·òð£°")];
            infoFrame.Padding = new Thickness(0);
            infoFrame.Margin = new Thickness(10);
            infoFrame.HorizontalOptions = LayoutOptions.FillAndExpand;
            infoFrame.VerticalOptions = LayoutOptions.Start;
            var infoFrameTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            infoFrameTap.Tapped += OnInfoFrameTapped;
            infoFrame.GestureRecognizers.Add(infoFrameTap);

            var infoContent = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(10),
                Margin = new Thickness(0),
                Spacing = 5d
            };

            var infoGrid = new Grid
            {
                ColumnSpacing = 10d,
                RowSpacing = 0d,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            infoGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var infoIcon = new Image();
            Grid.SetColumn(infoIcon, 0);
            infoIcon.Style = (Style)Application.Current.Resources[(string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("øò Õäöèÿß×æç³¸è®æéº")];
            infoIcon.Source = (ImageSource)((IMarkupExtension)new teacher.Modules.ImageResourceExtension
            {
                Source = (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("\tÒìý×¶âÙÃÙÓüÞáë÷")
            }).ProvideValue(null);
            infoIcon.Opacity = 1d;
            infoIcon.HeightRequest = 24d;
            infoIcon.WidthRequest = 24d;
            infoIcon.VerticalOptions = LayoutOptions.Start;
            infoIcon.HorizontalOptions = LayoutOptions.Start;
            infoIcon.Margin = new Thickness(2, 2);
            infoGrid.Children.Add(infoIcon);

            var infoHeaderLayout = new StackLayout();
            Grid.SetColumn(infoHeaderLayout, 1);
            infoHeaderLayout.Padding = new Thickness(0);
            infoHeaderLayout.Spacing = 0d;
            infoHeaderLayout.Margin = new Thickness(0);
            infoHeaderLayout.VerticalOptions = LayoutOptions.Start;
            infoHeaderLayout.HorizontalOptions = LayoutOptions.FillAndExpand;

            var infoHeaderLabel = new Label();
            infoHeaderLabel.Text = (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("ÇëÔáî÷¢ëï˺ó²¬ÜÓÜÛÙ¨¢Ö");
            infoHeaderLabel.Style = (Style)Application.Current.Resources[(string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("Çûµ»ÉÌúã§¯ÏÃÂÕçÆ÷§¨²")];
            infoHeaderLabel.FontAttributes = FontAttributes.Bold;
            infoHeaderLabel.VerticalTextAlignment = TextAlignment.Center;
            infoHeaderLabel.SetBinding(Label.FontSizeProperty, (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("ÖÔÚ¹ÚÈß\"ÐÕØÊ>n\'\rõv?s"));
            infoHeaderLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            infoHeaderLabel.VerticalOptions = LayoutOptions.Start;
            infoHeaderLayout.Children.Add(infoHeaderLabel);
            infoGrid.Children.Add(infoHeaderLayout);

            var infoActionIcon = new Image();
            Grid.SetColumn(infoActionIcon, 2);
            infoActionIcon.Style = (Style)Application.Current.Resources[(string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("&_bè¢ÔÖÙè¼¼áÜÆ³ñï÷¼²ÊºèîÕ¯¶")];
            infoActionIcon.Source = (ImageSource)((IMarkupExtension)new teacher.Modules.ImageResourceExtension
            {
                Source = (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("\"(x$\'÷*âÛÆÚ¸éHæÊÓÀØÅæÛÙ Î")
            }).ProvideValue(null);
            infoActionIcon.Opacity = 1d;
            infoActionIcon.HeightRequest = 24d;
            infoActionIcon.WidthRequest = 24d;
            infoActionIcon.VerticalOptions = LayoutOptions.Start;
            infoActionIcon.HorizontalOptions = LayoutOptions.Start;
            infoActionIcon.Margin = new Thickness(0);
            var infoActionIconTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            infoActionIconTap.Tapped += OnInfoActionIconTapped;
            infoActionIcon.GestureRecognizers.Add(infoActionIconTap);
            infoGrid.Children.Add(infoActionIcon);
            infoContent.Children.Add(infoGrid);

            var infoTextLabel = new Label();
            infoTextLabel.Text = (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("­Ëâ®¿üñì");
            infoTextLabel.Style = (Style)Application.Current.Resources[(string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("ÔÐÄòÑú¹³ùÙ·àôÆ")];
            infoTextLabel.VerticalTextAlignment = TextAlignment.Center;
            infoTextLabel.SetBinding(Label.FontSizeProperty, (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("¡­°úêãÖØÓáõ¥ó¦ÐÞÐÉ"));
            infoTextLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
            infoTextLabel.VerticalOptions = LayoutOptions.Start;
            infoContent.Children.Add(infoTextLabel);
            infoFrame.Content = infoContent;
            infoLayout.Children.Add(infoFrame);
            rootLayout.Children.Add(infoLayout);

            var settingsLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                Spacing = 0d
            };

            SettingsStack = new Frame();
            SettingsStack.Style = (Style)Application.Current.Resources[(string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("ÍÓÒÿ¿Ó¸ÌáþÀåùÀ")];
            SettingsStack.HorizontalOptions = LayoutOptions.FillAndExpand;
            SettingsStack.VerticalOptions = LayoutOptions.Start;

            var settingsMargin = new OnPlatform<Thickness>();
            settingsMargin.Platforms.Add(new On
            {
                Platform = new List<string>(1) { (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("ÇºÂ¾ÎÿîÁÛÈÌè£ÄÌË×Æß") },
                Value = (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("ÜÉÛÉÙÿ¿ýýÀûù¾¹¾±àþúÃýòùáù±ýÓÚÉúÿÿ³Ôý³Ãù¶¾ê¯°ÂÀÃ´¸ò¶õ¶¾¹¿°ü°ÏÑÂ¬¿µñéÿòßã±êýúþÿ¼¾í¬ÅÄ·²¹·¼áîßÏ¹Û·¼ýªû«Ù©ÞþªüÉÅÚúø¿³¹öîéÖôēäÛÿêľÐßÙáÔ¹´ñɱīîûÃ°þ¼µýÄÅÞ¾ýú·óÁÌÆµÏûÿÍ¿ÞÅÀÝýÀÃðýÊÍý")
            });
            settingsMargin.Platforms.Add(new On
            {
                Platform = new List<string>(1) { (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("¿éÆûøéûý±ÅøÖÅÛÏ××") },
                Value = (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("®æÒû¼©ÉöþôÅùûìö¯ùø÷÷¯ë©±þØñþÐâýÿÙþû­ûÒ´ü¶û½¹ÊæÅ¬ð²÷ïò¿¨áÁÇ¸æ¼¨ÖÅßßñæ¸¼ë¸ûÉêæ¾ÈÒÀøîîÙÆÃ¶Ô¼÷üý³ÆºêØç·¹àÁì¼û¾èï¦ÀÓÚé«Ç÷ü¼è¸õÙå×ÉéÍÄ³¼äÀÌ°Ü¿¿ÈÝúÆ¼ÒßÊÅýèÔ´ÌÏîýý½óÕñÆÕǱåò©ÐÔמŦÀÍÞÞë¦ÖÂé²éÿÊÒ動Ã³Ìñ¤ëÄÉû§Ìö⹩§æ©Ã·ÄÏ÷ÆüøÄþµ¸¼ÐÏÄ´íåÎäÇ·ÐìÉÕÜÉúíÚÆÑ£ªÏûÍÅöñ±ÂüøËÄ")
            });
            SettingsStack.Margin = (Thickness)settingsMargin;

            var settingsPadding = new OnPlatform<Thickness>();
            settingsPadding.Platforms.Add(new On
            {
                Platform = new List<string>(1) { (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("óÁ×³ùÇ¦Ôúçû×ÝÆ¬Ñøàýàý") },
                Value = (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("½ùÀËü©ñúʱÔôÔî±ØµÖÍ¾Õë¦ÙÖíÿ")
            });
            settingsPadding.Platforms.Add(new On
            {
                Platform = new List<string>(1) { (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("¿éÆûøéûý±ÅøÖÅÛÏ××") },
                Value = (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("êÊõçÛûóõóãùÏÏùéýü÷Ûµ÷¹ÌûñíÏÙÅÍéè³àõòëÇÊãß´×ìÄë±÷»÷ðèþ±ÞýßÚ§ï°ü¼Ú³¿¿¼ÍÓ½±óÑÆÙîçÆíêûþÌÉÞ½éÙýáñÀßÊÞûåÜÈäìîý")
            });
            SettingsStack.Padding = (Thickness)settingsPadding;

            var picker = new Picker();
            picker.FontAttributes = FontAttributes.Bold;
            picker.Title = (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("á«ÙÊÙÁßÊÛºõáêçæí");
            picker.Style = (Style)Application.Current.Resources[(string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("×ÛÑÚºÖîóÉõÈõÊùÏ÷")];
            picker.SetBinding(Picker.ItemsSourceProperty, (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("øÔôù÷ÓÆØÆÿÒÙÌÞòÑÐÓûËéÆáËÏ"));
            picker.ItemDisplayBinding = new Binding((string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("ÝÓÿ§¶ý¬ÚÏÇéÔ¤¨¦"));
            picker.SelectedIndexChanged += OnPickerSelectedIndexChanged;
            picker.SetBinding(Picker.FontSizeProperty, (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("ÈÎíÖÞéÛè¸é§Ù¹Ï¶à£××àâ"));

            var pickerMargin = new OnPlatform<Thickness>();
            pickerMargin.Platforms.Add(new On
            {
                Platform = new List<string>(1) { (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("¡ú¬ýÇùðäø¾æ¯ÏÔâèÀøåå") },
                Value = (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("¥³þÒ»ðãÒÏÇê±´¹¤È¶Å×¾²¯úÌîþ°ûÖ»ÔìãÐóÑÖæ¾øÐ")
            });
            pickerMargin.Platforms.Add(new On
            {
                Platform = new List<string>(1) { (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("¿éÆûøéûý±ÅøÖÅÛÏ××") },
                Value = (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("ßÞì×ñ¸Øñµïäö¡³¤çÛáñó¼ÔÕ¬öô¼ÕéêÊæÜÍðäôïã³®ÞæÉÝ÷")
            });
            picker.Margin = (Thickness)pickerMargin;
            SettingsStack.Content = picker;
            settingsLayout.Children.Add(SettingsStack);
            rootLayout.Children.Add(settingsLayout);

            var emptyLabel = new Label();
            emptyLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("Üäãôþì»úÓ×ÆåÖܳ±¼¿¸¨÷"),
                converter: new ListIsNullOrEmptyConverter()));
            emptyLabel.Padding = new Thickness(20);
            emptyLabel.Text = (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("âëÉßïíÛñüãøéßÔøòÓÏÌÒ");
            emptyLabel.VerticalOptions = LayoutOptions.FillAndExpand;
            emptyLabel.VerticalTextAlignment = TextAlignment.Start;
            emptyLabel.HorizontalTextAlignment = TextAlignment.Center;
            emptyLabel.Style = (Style)Application.Current.Resources[(string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("ÒâõÚÔÙÝÜæâÒÝëè")];
            emptyLabel.SetBinding(Label.FontSizeProperty, (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("£ô¬øÀ÷õÈßçååñë·íîáëÿíù¦°ÅèÕó±"));
            rootLayout.Children.Add(emptyLabel);

            var errorsList = new CollectionView();
            errorsList.SetBinding(ItemsView.ItemsSourceProperty, (string)NativeAndroid.IL.sdI2B7gqucOn7FEWme("¤§­ùËÛ×ÚÇÈõÏÕþëû²£ùâµùùùìÿÆÞúûÒ£²á®áýä¨Ý"));
            errorsList.VerticalOptions = LayoutOptions.FillAndExpand;
            errorsList.HorizontalOptions = LayoutOptions.FillAndExpand;
            errorsList.Margin = new Thickness(0);
            var itemTemplate = new DataTemplate();
            ((global::Xamarin.Forms.Internals.IDataTemplate)itemTemplate).LoadTemplate = new ErrorItemTemplateLoader
            {
                parentValues = new object[] { itemTemplate, errorsList, rootLayout, this },
                root = this
            }.LoadDataTemplate;
            errorsList.ItemTemplate = itemTemplate;
            rootLayout.Children.Add(errorsList);

            Content = rootLayout;
        }
    }
}
