/*
 * Builds a settings page whose bindable properties and sliders mirror values held in Prefs, the
 * page's inherited size fields and the loaded question config. The constructor copies those values
 * in, then calls the slider handlers itself so every label and the literature preview start out
 * filled. Each later toggle or slider move writes straight back to Prefs, so nothing needs saving
 * when the page closes. Moving the question-block slider also commits the current main and
 * secondary font sizes to Prefs. On Android the root page's gesture is turned off only while this
 * page is visible.
 */
using Teacher.module.services;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System;
using Teacher.module.views;
using Teacher.module.extensions;
using System.Threading.Tasks;

namespace Teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : BaseContentPage
    {
        /// <summary>
        /// Holds the main font size as it stood when the page opened, and again whenever the
        /// question-block handler commits font sizes to Prefs.
        /// </summary>
        public float savedMainFontSize { get; set; }

        /// <summary>
        /// Each bool below pairs a backing field with a property that raises OnPropertyChanged, so
        /// the XAML bindings refresh when a toggle handler flips the property.
        /// </summary>
        bool _useFullCategories;
        public bool useFullCategories
        {
            get { return _useFullCategories; }
            set
            {
                _useFullCategories = value;
                OnPropertyChanged(nameof(useFullCategories));
            }
        }

        bool _useExamErrors = false;
        public bool useExamErrors
        {
            get { return _useExamErrors; }
            set
            {
                _useExamErrors = value;
                OnPropertyChanged(nameof(useExamErrors));
            }
        }
        bool _showRightAnswerInExamErrors = false;
        public bool showRightAnswerInExamErrors
        {
            get { return _showRightAnswerInExamErrors; }
            set
            {
                _showRightAnswerInExamErrors = value;
                OnPropertyChanged(nameof(showRightAnswerInExamErrors));
            }
        }

        bool _randomizeAnswers;
        public bool randomizeAnswers
        {
            get { return _randomizeAnswers; }
            set
            {
                _randomizeAnswers = value;
                OnPropertyChanged(nameof(randomizeAnswers));
            }
        }
        bool _scrollByVolumeButtons;
        public bool scrollByVolumeButtons
        {
            get { return _scrollByVolumeButtons; }
            set
            {
                _scrollByVolumeButtons = value;
                OnPropertyChanged(nameof(scrollByVolumeButtons));
            }
        }


        bool _autoSelectRightAnswer = false;
        public bool autoSelectRightAnswer
        {
            get { return _autoSelectRightAnswer; }
            set
            {
                _autoSelectRightAnswer = value;
                OnPropertyChanged(nameof(autoSelectRightAnswer));
            }
        }
        bool _autoScrollToComment = false;
        public bool autoScrollToComment
        {
            get { return _autoScrollToComment; }
            set
            {
                _autoScrollToComment = value;
                OnPropertyChanged(nameof(autoScrollToComment));
            }
        }
        
        /// <summary>
        /// Kept as text because it is only shown; the handler sets it to the block size as a
        /// number, for example "20".
        /// </summary>
        string _questionBlockSize;
        public string questionBlockSize
        {
            get { return _questionBlockSize; }
            set
            {
                _questionBlockSize = value;
                OnPropertyChanged(nameof(questionBlockSize));
            }
        }

        bool _autoFindNext;
        public bool autoFindNext
        {
            get { return _autoFindNext; }
            set
            {
                _autoFindNext = value;
                OnPropertyChanged(nameof(autoFindNext));
            }
        }

        bool _showLearningInMenu = false;
        public bool showLearningInMenu
        {
            get { return _showLearningInMenu; }
            set
            {
                _showLearningInMenu = value;
                OnPropertyChanged(nameof(showLearningInMenu));
            }
        }
        bool _cfgHasComments = false;
        public bool cfgHasComments {
            get { return _cfgHasComments; }
            set
            {
                _cfgHasComments = value;
                OnPropertyChanged(nameof(cfgHasComments));
            }
        }
        bool _showQuestionSettings = false;
        public bool showQuestionSettings {
            get { return _showQuestionSettings; }
            set
            {
                _showQuestionSettings = value;
                OnPropertyChanged(nameof(showQuestionSettings));
            }
        }
        bool _cfgHasImages = false;
        public bool cfgHasImages
        {
            get { return _cfgHasImages; }
            set
            {
                _cfgHasImages = value;
                OnPropertyChanged(nameof(cfgHasImages));
            }
        }

        /// <summary>
        /// True unless the config carries the tag "0_randomness_disallowed".
        /// </summary>
        bool _randomVisible = false;
        public bool randomVisible
        {
            get { return _randomVisible; }
            set
            {
                _randomVisible = value;
                OnPropertyChanged(nameof(randomVisible));
            }
        }

        /// <summary>
        /// The order matters: InitializeComponent must create the sliders and labels before they
        /// are assigned, and BindingContext is set last, once every property holds its starting
        /// value.
        /// </summary>
        public SettingsPage()
        {
            InitializeComponent();

            // The config from the MockDataStore service supplies the comment and image flags, the
            // tag check and the item count used below.
            var c = DependencyService.Get<MockDataStore>().config;

            savedMainFontSize = mainFontSize;
            randomVisible = !c.cfg.HasTag("0_randomness_disallowed");

            cfgHasComments = c.hasComments;
            cfgHasImages = c.hasImages;
            mainFontSizeSlider.Value = mainFontSize;
            secondaryFontSizeSlider.Value = secondaryFontSize;
            imageSizeSlider.Value = imageSize;
            literatureFontSizeSlider.Value = literatureFontSize;
            // Calling the handler directly fills the label and preview even if assigning the
            // slider raised no change event because the value stayed the same.
            LiteratureFontSizeSlider_ValueChanged(null, new ValueChangedEventArgs(literatureFontSizeSlider.Value, literatureFontSizeSlider.Value));
            // Prefs stores the block as a question count, or -1 for no limit, while the slider
            // moves in steps of five: a stored 20 gives 4, and -1 gives the slider's Maximum.
            questionBlockSizeSlider.Value = Prefs.questionBlockSize == -1 ? questionBlockSizeSlider.Maximum : ((float)Prefs.questionBlockSize / 5);
            QuestionBlockSizeSlider_ValueChanged(null, new ValueChangedEventArgs(questionBlockSizeSlider.Value, questionBlockSizeSlider.Value));
            colorThemeSlider.Value = Prefs.colorTheme;
            ColorThemeSlider_ValueChanged(null, new ValueChangedEventArgs(colorThemeSlider.Value, colorThemeSlider.Value));
            useFullCategories = Prefs.useFullCategories;
            useExamErrors = Prefs.useExamErrors;
            showRightAnswerInExamErrors = Prefs.showRightAnswerInExamErrors;
            randomizeAnswers = Prefs.randomizeAnswers;
            scrollByVolumeButtons = Prefs.scrollByVolumeButtons;
            autoSelectRightAnswer = Prefs.autoSelectRightAnswer;
            autoScrollToComment = Prefs.autoScrollToCommentOrAnswer;
            autoFindNext = Prefs.autoFindNext;
            showLearningInMenu = Prefs.showLearningInMenu;
            // The question settings only show when the config holds at least one item.
            showQuestionSettings = (c.items.Count > 0);

            BindingContext = this;
        }

        /// <summary>
        /// On Android the root page's gesture is disabled while this page is shown and turned back
        /// on in OnDisappearing, so the two overrides must stay paired.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                MenuPage.rootPage.IsGestureEnabled = false;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                MenuPage.rootPage.IsGestureEnabled = true;
            }
        }

        /// <summary>
        /// Each toggle handler flips its property, which refreshes the binding, and then writes the
        /// new value to Prefs, so the change takes effect at once.
        /// </summary>
        void OnUseFullCategories(object o, System.EventArgs e)
        {
            useFullCategories = !useFullCategories;
            Prefs.useFullCategories = useFullCategories;
        }

        void OnContactUs(object o, System.EventArgs e)
        {
            MenuPage.rootPage.NavigateFromMenu(2);
        }

        void OnUseExamErrors(object o, System.EventArgs e)
        {
            useExamErrors = !useExamErrors;
            Prefs.useExamErrors = useExamErrors;
        }
        void OnShowRightAnswerInExamErrors(object o, System.EventArgs e)
        {
            showRightAnswerInExamErrors = !showRightAnswerInExamErrors;
            Prefs.showRightAnswerInExamErrors = showRightAnswerInExamErrors;
        }

        void OnRandomizeAnswers(object o, System.EventArgs e)
        {
            randomizeAnswers = !randomizeAnswers;
            Prefs.randomizeAnswers = randomizeAnswers;
        }

        void OnScrollByVolumeButtons(object o, System.EventArgs e)
        {
            scrollByVolumeButtons = !scrollByVolumeButtons;
            Prefs.scrollByVolumeButtons = scrollByVolumeButtons;
        }

        /// <summary>
        /// Rounds the slider to a whole size and rebuilds the preview page each time, so its text
        /// follows both the new size and the current theme colours.
        /// </summary>
        void LiteratureFontSizeSlider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            literatureFontSize = (int)Math.Round(e.NewValue);
            // The label shows 1.4 times the stored size, so a value of 15 shows as 21.
            literatureFontSizeLabel.Text = $"{(int)Math.Round(literatureFontSize * 1.4f)}";
            literatureWebView.Source = new HtmlWebViewSource()
            {
                Html = "<meta charset=\"UTF-8\"><body style=\"background-color: " + UIExtensions.GetColor("QuestionWindowColor").ToHex() + "; font-size:" + literatureFontSize + "px; color: " + UIExtensions.GetColor("TextMain").ToHex() + " !important;\"><p>Информация о рекомендованной литературе.<br/><br/>Русанова С.А. Справочник школьника. Уютпринт, 2014.<br/><br/>Купцова, О.В. Я сдам ОГЭ - 2017. Я знаю историю! - Уфа: «Уфимский дом печати», 2016. – 144 с., с ил. <br/>Рубин А.В. Обществознание. Большой справочник для школьников и поступающих в вузы. — М.: Дрофа, 2003.<br/><br/>Рубин</p></body>",
            };
        }
        /// <summary>
        /// Only the field and label change here; Prefs.mainFontSize is written later by the
        /// question-block handler.
        /// </summary>
        void MainFontSizeSlider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            mainFontSize = (int)Math.Round(e.NewValue);
            mainFontSizeLabel.Text = $"Размер шрифта:\n{mainFontSize}";

        }
        void SecondaryFontSizeSlider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            secondaryFontSize = (int)Math.Round(e.NewValue);
            secondaryFontSizeLabel.Text = $"Размер шрифта:\n{secondaryFontSize}";
        }

        void OnAutoSelectRightAnswer(object o, System.EventArgs e)
        {
            autoSelectRightAnswer = !autoSelectRightAnswer;
            Prefs.autoSelectRightAnswer = autoSelectRightAnswer;
        }
        void OnAutoScrollToComment(object o, System.EventArgs e)
        {
            autoScrollToComment = !autoScrollToComment;
            Prefs.autoScrollToCommentOrAnswer = autoScrollToComment;
        }

        /// <summary>
        /// The label gives the position as a percent of the slider's range rather than the raw
        /// size: with a range of 100 to 300, a value of 200 shows as 50%.
        /// </summary>
        void ImageSizeSlider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            imageSize = (int)Math.Round(e.NewValue);
            double d = imageSizeSlider.Minimum;
            double max = imageSizeSlider.Maximum;
            imageSizeLabel.Text = $"Размер\nизображений\n{(int)Math.Round((imageSize - d) / (float)(max - d) * 100.0)}%";
        }
        /// <summary>
        /// Besides the block size, this handler commits the main and secondary font sizes to Prefs
        /// and clears savedMainFontSizeChanged, on every call including the constructor's.
        /// </summary>
        async void QuestionBlockSizeSlider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // The short await lets the caller return before the rest runs; when called from the
            // constructor, the work happens after the constructor has finished.
            await Task.Delay(1);

            savedMainFontSize = mainFontSize;
            Prefs.savedMainFontSizeChanged = false;
            Prefs.mainFontSize = mainFontSize;
            var s = Prefs.secondaryFontSize;
            Prefs.secondaryFontSize = secondaryFontSize;

            var ss = Prefs.questionBlockSize;
            // Reaching the slider's Maximum means no limit; the label then shows "max" instead of
            // a number.
            var b = e.NewValue == questionBlockSizeSlider.Maximum;
            // A slider value of 4 gives a block of 20 questions.
            var size = (int)Math.Round(e.NewValue * 5);
            questionBlockSize = size.ToString();
            questionBlockSizeLabel.Text = $"Блок:\n{(b ? "max" : "" + questionBlockSize)}";
            // Only store when the slider actually moved off the stored block size: either it left
            // the maximum while "no limit" was stored, or its step differs from the stored size
            // divided by five. Reaching the maximum from a stored size also passes the second test
            // and becomes -1.
            if ((!b && ss == -1) || (ss > -1 && (int)Math.Round(e.NewValue) != ss / 5))
            {
                Prefs.questionBlockSize = b ? -1 : size;
            }
        }
        void OnAutoFindNext(object o, System.EventArgs e)
        {
            autoFindNext = !autoFindNext;
            Prefs.autoFindNext = autoFindNext;
        }

        void OnShowLearningInMenu(object o, System.EventArgs e)
        {
            showLearningInMenu = !showLearningInMenu;
            Prefs.showLearningInMenu = showLearningInMenu;
        }

        /// <summary>
        /// Rounds the slider to a theme number, saves it to Prefs at once and labels it with the
        /// matching localized name.
        /// </summary>
        void ColorThemeSlider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            // Theme 0 follows the system, 1 is light and 2 is dark, as Prefs.ApplyColorTheme applies them.
            Prefs.colorTheme = (int)Math.Round(e.NewValue);
            colorThemeLabel.Text = "Цветовая тема:\n(" + (Prefs.colorTheme == 0 ? localization.Locales.settings_color_theme_auto : Prefs.colorTheme == 1 ? localization.Locales.settings_color_theme_light : localization.Locales.settings_color_theme_dark) + ")";
        }

        void OnShowHints(object o, System.EventArgs e)
        {
            showHints = !showHints;
        }

        /// <summary>
        /// Has no backing field: it reads and writes Prefs.showLandingHints directly and raises the
        /// change itself.
        /// </summary>
        public bool showHints
        {
            get { return Prefs.showLandingHints; }
            set
            {
                Prefs.showLandingHints = value;
                OnPropertyChanged(nameof(showHints));
            }
        }
    }
}
