/*
 * Builds and drives a study-plan page whose numbered blocks show how far the user has got, from
 * chosen categories and documents to question progress and exam steps. The plan lives in a
 * MyPlanData object that is loaded from preferences in the constructor and saved when the page
 * disappears. Each time the page appears it rebuilds the links and recomputes the blocks in a
 * fixed order, because blocks 2 and 3 read the category list that block 1 fills. Click handlers
 * open other pages, mark steps finished and save or animate the changed blocks.
 */
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using Microsoft.Maui.ApplicationModel;
using System.Collections.ObjectModel;
using CommunityToolkit.Maui.Views;
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.services;

namespace Teacher.module.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyPlanPage : BaseContentPage
    {
        /// <summary>
        /// Preferences key under which the whole plan object is stored. Load also checks it to tell
        /// whether a plan was ever saved.
        /// </summary>
        private const string prefsKey = "myplankey";
        private MyPlanData m_data;
        private bool m_isFullversion;
        private string m_gosposhlina;
        /// <summary>
        /// Kept only in this page instance and never saved, so the themed-marathon hint can show
        /// again after the page is recreated.
        /// </summary>
        private bool m_themedMarathonHintShown = false;

        private void Save()
        {
            // Writes the whole current plan, including finished and minimized flags, under
            // prefsKey.
            Prefs.Save(m_data, prefsKey);
        }

        private void Load()
        {
            // The event is reported only on the app's first start when no plan has been stored
            // yet, so reopening the page does not report it again.
            if (Prefs.IsFirstStart() && !Preferences.ContainsKey(prefsKey))
                ApiManager.ReportEvent?.Invoke("myPlanOpenedOnFirstStart");
            // The default plan is used only when nothing is stored under prefsKey. Going through
            // the setter raises the change notification for bindings.
            data = Prefs.Load(prefsKey, new MyPlanData(this));
            // contentPage is set on whichever object Load returned, not only on the default one
            // built with this page.
            data.contentPage = this;
        }


        /// <summary>
        /// Bindable wrapper over m_data. Replacing the plan raises "data" so every binding that
        /// reads from it refreshes.
        /// </summary>
        public MyPlanData data
        {
            set
            {
                m_data = value;
                OnPropertyChanged("data");
            }
            get
            {
                return m_data;
            }
        }

        public bool isFullversion
        {
            set
            {
                m_isFullversion = value;
                OnPropertyChanged("isFullversion");
            }
            get
            {
                return m_isFullversion;
            }
        }

        public string gosposhlina
        {
            set
            {
                m_gosposhlina = value;
                OnPropertyChanged("gosposhlina");
            }
            get
            {
                return m_gosposhlina;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Генерируем линки в плане
            links.Clear();
            // The links are cleared first and rebuilt from the config on every appearance, so
            // returning to the page does not duplicate them.
            AppConfig.current.menuLinks.ForEach(x =>
            {
                links.Add(new MyPlanLink(this)
                {
                    name = x.name,
                    link = x.link,
                });
            });

            // Определяем полная версия или бесплатная
            isFullversion = Prefs.IsFullVersionOrPremium();

            // Определяем выполнение первого блока
            CalculateBlock1_SelectCategories();

            // Определяем выполнение второго блока
            CalculateBlock2_ReadDocuments();

            // Определяем выполнение третьего блока
            CalculateBlock3_LearnQuestions();

            // Определяем выполнение 4, 5, 6, 7 блоков
            CalculateBlock4_5_6_7();

            // Определяем видимость первого блока
            data.block0_visible = !data.block0_disabled && data.block1_finished;

            // Обновляем привязки
            ForceUpdate();

            // If the config has no value for this key, an empty string is used, so the text ends
            // after the prefix.
            gosposhlina = "Госпошлина " + AppConfig.CM("gosposhlinaString", "");

            // The binding context is set after every value is computed, so the first binding pass
            // already sees the updated plan.
            BindingContext = this;
        }

        protected override void OnDisappearing()
        {
            // Saving here keeps finished and minimized flags and the hidden info block across
            // visits.
            Save();
            base.OnDisappearing();
        }

        /// <summary>
        /// Rebuilds selectedCategories from the category flags stored in preferences, keeping the
        /// order of itemTypes in the config. Blocks 2 and 3 depend on this list.
        /// </summary>
        private void CalculateBlock1_SelectCategories()
        {
            MockDataStore store = DependencyService.Get<MockDataStore>();

            data.selectedCategories.Clear();
            foreach (var c in store.config.cfg.itemTypes)
            {
                if (Prefs.GetCategorySelected(c.bitMask))
                {
                    data.selectedCategories.Add(
                        new MyPlanCategory(this)
                        {
                            mask = c.bitMask,
                            name = "- " + c.name,
                        });
                }
            }

            // The block pulses only on the visit where its finished state differs from the one
            // recorded last time. The new state is then recorded, so the next visit with no change
            // does not animate.
            if (data.block1_prevFinished != data.block1_finished)
                Animate(block1_selectCategories);

            data.block1_prevFinished = data.block1_finished;
        }

        private void AddPageToDocuments(PageItem page)
        {
            // A null page (an id that allPages.Find did not find) and a page already in the list
            // are both skipped. Category page lists may overlap, so without this check shared
            // documents would appear twice.
            if (page == null || data.documents.FirstOrDefault(x => x.page == page) != null)
                return;

            // The read flag comes from preferences, so documents marked earlier show as read again
            // after the list is rebuilt.
            data.documents.Add(new MyPlanDocument(this)
            {
                page = page,
                read = Prefs.GetDocumentRead(page)
            });
        }

        /// <summary>
        /// Collects the documents for every selected category by the string form of its mask, then
        /// adds the common documents. Duplicates collapse through AddPageToDocuments.
        /// </summary>
        private void CalculateBlock2_ReadDocuments()
        {
            MockDataStore store = DependencyService.Get<MockDataStore>();
            data.documents.Clear();

            string[] pages = new string[0];

            foreach (var c in data.selectedCategories)
            {
                switch (c.mask.bitsString)
                {
                    case "1":
                        pages = (string[])["pravila_plavaniia", "navigac_znaki_full", "shtrafy_full", "kardsistmp", "kardsistvvp", "pril3_pravila_plavaniia", "pril4_pravila_plavaniia"];
                        break;
                    case "2":
                        pages = (string[])["pravila_plavaniia", "shtrafy_full", "kardsistvvp"];
                        break;
                    case "4":
                    case "32":
                        pages = (string[])["mppss72", "gmssb", "kardsistmp", "shtrafy_full", "mams", "bofort", "kardsistvvp"];
                        break;
                    case "8":
                        pages = (string[])["pravila_polzov_sudami_full", "tr_ts", "vseuzli", "normyosnasheniya"];
                        break;
                    case "16":
                        pages = (string[])["pravila_polzov_sudami_full", "tr_ts", "normyosnasheniya"];
                        break;
                    case "64":
                        pages = (string[])["pravila_polzov_sudami_full", "tr_ts", "klassif_sport_suden", "vseuzli"];
                        break;
                    case "72":
                        pages = (string[])["pravila_polzov_sudami_full", "tr_ts", "tr_ts", "klassif_sport_suden", "vseuzli"];
                        break;
                    case "128":
                        pages = (string[])["pravila_polzov_sudami_full", "tr_ts"];
                        break;
                    case "384":
                        pages = (string[])["pravila_polzov_sudami_full", "tr_ts"];
                        break;
                }

                foreach (string strPage in pages)
                    AddPageToDocuments(store.config.allPages.Find(x => x.id == strPage));
            }

            // Masks whose categories do not need the extra block 8 and its practice document.
            BitSet[] areaMask = [
                new BitSet(1),
                new BitSet(2),
                new BitSet(4),
                new BitSet(32)
            ];

            // Block 8 shows as soon as one selected category has a mask outside areaMask. For
            // example, masks {1, 4} hide it and {1, 8} show it. With no categories selected, All
            // returns true and the block stays hidden.
            data.block8_visible = !data.selectedCategories.All(x => areaMask.Contains(x.mask));
            if (data.block8_visible)
            {
                // The practice page joins the documents only when block 8 is shown.
                pages = (string[])["firstaid", "pravila_attest_full", "praktika"];
            }
            else
            {
                pages = (string[])["firstaid", "pravila_attest_full"];
            }

            foreach (string strPage in pages)
                AddPageToDocuments(store.config.allPages.Find(x => x.id == strPage));

            if (data.block2_prevFinished != data.block2_finished)
                Animate(block2_readDocuments);

            data.block2_prevFinished = data.block2_finished;
        }

        /// <summary>
        /// Builds one question block per distinct category mask and computes each block's learning
        /// progress from the stored try counts.
        /// </summary>
        private void CalculateBlock3_LearnQuestions()
        {
            MockDataStore store = DependencyService.Get<MockDataStore>();
            data.questionBlocks.Clear();


            List<BitSet> items = []; // Чтобы не создавать блок изучения для двух одинаковых категорий (судоводитель мп и vvp)
            foreach (var category in data.selectedCategories)
            {
                // Distinct masks are tracked under List.Contains, which uses BitSet's equality.
                if (!items.Contains(category.mask))
                {
                    data.questionBlocks.Add(new MyPlanQuestionBlock(this)
                    {
                        category = store.config.cfg.itemTypes.Find(x => x.bitMask == category.mask)
                    });

                    items.Add(category.mask);
                }
            }

            foreach (var q in data.questionBlocks)
            {
                List<QuestionItem> list = store.config.items.FindAll(x => q.category.bitMask.IsFlagsEquils(x.bitMask));
                // A question counts as learned once it has at least one try, whatever the answers
                // were.
                int learned = list.Count(x => Prefs.GetItemTries(x) > 0);
                // Example: 30 learned of 120 gives 0.25, so the text shows 25%, progress is 0.25
                // and the block is not finished.
                q.progressText = $"Пройдено {(int)Math.Round(learned / (float)list.Count * 100f)}%";
                q.progress = (learned / (float)list.Count);
                q.finished = learned == list.Count;
            }

            if (data.block3_prevFinished != data.block3_finished)
                Animate(block3_LearchQuestions);

            data.block3_prevFinished = data.block3_finished;
        }

        /// <summary>
        /// Block 4 is finished only by the handlers that set it. This step only checks whether the
        /// block changed so it can animate it. Block 5 follows the count of passed exams.
        /// </summary>
        private void CalculateBlock4_5_6_7()
        {
            if (data.block4_prevFinished != data.block4_finished)
                Animate(block4);

            data.block4_prevFinished = data.block4_finished;

            data.block5_finished = Prefs.examPassed > 0;
            if (data.block5_prevFinished != data.block5_finished)
                Animate(block5);

            data.block5_prevFinished = data.block5_finished;

            // Если оценка приложения больше не предлагается, блок 7 считается выполненным
            if (!Prefs.IsRateUsEnabled())
                data.block7_finished = true;
        }


        /// <summary>
        /// Fire-and-forget pulse: after a 200 ms delay the block fades to half opacity while
        /// scaling to 1.04, then returns to full opacity and size, about 600 ms in all. Each fade
        /// runs alongside the awaited scale.
        /// </summary>
        async void Animate(Border block1_selectCategories)
        {
            await Task.Delay(200);
            block1_selectCategories.FadeTo(0.5f, 200, easing: Easing.CubicIn);
            await block1_selectCategories.ScaleTo(1.04f, 200, easing: Easing.CubicIn);

            block1_selectCategories.FadeTo(1f, 200, easing: Easing.CubicIn);
            await block1_selectCategories.ScaleTo(1f, 200, easing: Easing.CubicIn);
        }
 
        /// <summary>
        /// Raising "data" makes the bindings reread the plan's nested values after the block steps
        /// have changed them in place.
        /// </summary>
        private void ForceUpdate()
        {
            OnPropertyChanged("data");
            OnPropertyChanged("block0_visible");
        }

        /// <summary>
        /// Rebuilt from AppConfig.current.menuLinks in OnAppearing. It is an ObservableCollection,
        /// so the bound list updates as items are added.
        /// </summary>
        public ObservableCollection<MyPlanLink> links { get; set; } = new ObservableCollection<MyPlanLink>();
        public MyPlanPage()
        {
            InitializeComponent();
            // The plan is loaded here once per page instance. OnAppearing only recomputes it.
            Load();
        }


        async void HandleSelectCategories(object sender, EventArgs e)
        {
            if (Navigation.ModalStack.Count > 0)
                return; // Защита от повторного нажатия при переходе

            // The category selector is pushed onto the navigation stack. The categories chosen
            // there are read again by CalculateBlock1_SelectCategories when this page reappears.
            await Navigation.PushAsync(new MyPlanCategoriesSelectorPage());
        }

        async void HandleDocumentClicked(object sender, EventArgs e)
        {
            // The handler expects the Border of a document item, whose binding context is a
            // MyPlanDocument. Any other sender or context is ignored.
            Border frame = sender as Border;
            if (frame == null)
                return;

            MyPlanDocument document = frame.BindingContext as MyPlanDocument;
            if (document == null)
                return;

            // The in-memory flag updates the list now, and the stored flag keeps it read when the
            // list is rebuilt on the next appearance.
            document.read = true;
            Prefs.SetDocumentRead(document.page);

            MessagePage.ShowAlert("", "Документ отмечен как изученный");
        }
        async void HandleQuestionBlockClicked(object sender, EventArgs e)
        {
            Border frame = sender as Border;
            if (frame == null)
                return;

            MyPlanQuestionBlock b = frame.BindingContext as MyPlanQuestionBlock;
            if (b == null)
                return;

            // The chosen category is stored in the plan before the marathon list opens.
            data.selectedItem = b.category;
            await Navigation.PushAsync(new MarathonListPage());
        }

        async void HandleShowMyErrors(object sender, EventArgs e)
        {
            // Opening the error list finishes block 4. HandleSpecialQuestions is the other way to
            // finish it.
            data.block4_finished = true;
            await Navigation.PushAsync(new ErrorsPage("Топ моих ошибок", null, ErrorsPageMode.Errors));
        }

        void HandleShowExam(object sender, EventArgs e)
        {
            // The navigation runs through the dispatcher, so it executes on the UI thread.
            Dispatcher.Dispatch(async () => await MenuPage.rootPage.NavigateFromMenu(7));
        }

        void HandleFinishTeoryExam(object sender, EventArgs e)
        {
            // Block 6 has no previous-state check in the block steps, so it is animated here right
            // away.
            data.block6_finished = true;

            Animate(block6);
        }

        async void HandleOpenLiterature(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new LibraryPage(false, "all", "Библиотека"));
        }

        void HandleOpenNoSchoolNeedToExam(object sender, EventArgs e)
        {
            // A configured value replaces the default address. The result goes to the OpenURL
            // extension.
            AppConfig.CM("noSchoolNeedString", "https://www.mchs.gov.ru/ministerstvo/otkrytoe-ministerstvo/chasto-zadavaemye-voprosy/voprosy-registracii-i-upravleniya-malomernymi-sudami/yavlyaetsya-li-obyazatelnym-obuchenie-zayavitelya-po-specialnym-programmam-realizuemym-organizaciey-ili-individualnym-predprinimatelem-dlya-predostavleniya-emu-gosudarstvennoy-uslugi-po-attestacii-na-pravo-upravleniya-malomernym-sudnom-podnadzornym-gims-mchs-rossii")
                    .OpenURL();
        }

        void HandleMedHint(object sender, EventArgs e)
        {
            DisplayAlert("Медсправка", AppConfig.CM("medspravkaString", "Специальная форма справки для ГИМС не определена.\r\n\r\nВы можете использовать справку по форме 003 - В/У с отметкой о годности к управлению маломерными судами. Срок действия справки составит 12 месяцев с момента выдачи."), "ОК");
        }

        void HandlePhotoHint(object sender, EventArgs e)
        {
            DisplayAlert("Фотографии", AppConfig.CM("photoString", "Две распечатанных цветных матовых фотографии размером 3х4 нужно будет предъявить при посещении ГИМС МЧС после подтверждения записи на Госуслугах."), "ОК");
        }

        void HandleOwnerHint(object sender, EventArgs e)
        {
            DisplayAlert("Данные заявителя", "Данные заявителя заполняются в анкете на сайте Госуслуг при подаче заявления.", "ОК");
        }

        void HandleGosPaymentHint(object sender, EventArgs e)
        {
            DisplayAlert("Госпошлина", "Размер госпошлины составляет " + AppConfig.CM("gosposhlinaString", "2000 руб."), "ОК");
        }

        void HandleOpenGosuslugi(object sender, EventArgs e)
        {
            Launcher.OpenAsync(new Uri("https://www.gosuslugi.ru/"));
        }


        void HandleLinkClicked(object sender, EventArgs e)
        {
            // Null-conditional access lets a non-Border sender fall through to the null check. A
            // link that is not an absolute URI makes the Uri constructor throw.
            MyPlanLink l = (sender as Border)?.BindingContext as MyPlanLink;
            if (l == null)
                return;

            Launcher.OpenAsync(new Uri(l.link));
        }

        void HandleRateUs(object sender, EventArgs e)
        {
            // Block 7 is marked finished before the rating opens. Disabling the prompt also keeps
            // block 7 finished on later appearances through CalculateBlock4_5_6_7.
            data.block7_finished = true;
            Animate(block7);

            MenuPage.OpenRateUs();
            Prefs.DisableRateUs();
            ApiManager.ReportEvent?.Invoke("rateUs_myPlan");
        }

        async void HandleHideInfoBlock0(object sender, EventArgs e)
        {
            // The block fades out before it is hidden, and the plan is saved at once, so the
            // dismissal does not depend on OnDisappearing.
            await block0.FadeTo(0, 250);
            data.block0_disabled = true;
            block0.IsVisible = false;
            Save();
        }

        void HandleShowMarathon(object sender, EventArgs e)
        {
            Navigation.PushAsync(new MarathonListPage(true));
        }

        async void HandleShowThemedMarathon(object sender, EventArgs e)
        {
            // При выборе этой кнопки мы всегда открываем список марафонов,
            // и если список пуст, сразу запускаем создание нового марафона
            MarathonListPage ml = new MarathonListPage(false);
            await Navigation.PushAsync(ml);
            // At most one item in the list is treated as empty, and the theme selector is pushed
            // on top straight away. Task.Yield gives each push a separate turn before the next
            // step runs.
            if (ml.items.Count <= 1)
            {
                await Task.Yield();
                await Navigation.PushAsync(new MarathonSpecialThemesSelectorPage());
                await Task.Yield();
                // The hint dialog shows at most once per page instance.
                if (!m_themedMarathonHintShown)
                {
                    m_themedMarathonHintShown = true;
                    MessagePage.ShowDialog("Комплексные темы", "Создавайте марафоны на основе официальных и специальных подборок, в которых вопросы заранее сгруппированны по ключевым темам для вашего удобства. Все созданные марафоны отображаются в едином списке в режиме изучения «Марафон».");
                }
            }
        }

        void HandleSpecialQuestions(object sender, EventArgs e)
        {
            data.block4_finished = true;
            // The special questions are those the database marks special, shown as cards.
            Navigation.PushAsync(new CarouselPage(DependencyService.Get<MockDataStore>().config.items.FindAll(x => x.special), "Специальные вопросы"));
        }

        void MinimizeBlock0Handler(object sender, EventArgs e)
        {
            // Each minimize handler flips one flag on the current plan. The new value is saved
            // with the rest of the plan.
            m_data.block0_minimized = !m_data.block0_minimized;
        }

        void MinimizeBlock1Handler(object sender, EventArgs e)
        {
            m_data.block1_minimized = !m_data.block1_minimized;
        }

        void MinimizeBlock2Handler(object sender, EventArgs e)
        {
            m_data.block2_minimized = !m_data.block2_minimized;
        }

        void MinimizeBlock3Handler(object sender, EventArgs e)
        {
            m_data.block3_minimized = !m_data.block3_minimized;
        }

        void MinimizeBlock4Handler(object sender, EventArgs e)
        {
            m_data.block4_minimized = !m_data.block4_minimized;
        }

        void MinimizeBlock5Handler(object sender, EventArgs e)
        {
            m_data.block5_minimized = !m_data.block5_minimized;
        }
        void MinimizeBlock6Handler(object sender, EventArgs e)
        {
            m_data.block8_minimized = !m_data.block8_minimized;
        }

        async void OpenPraktikPage(object sender, EventArgs e)
        {
            await this.Navigation.PushAsync(new WebPage(DependencyService.Get<MockDataStore>().config.allPages.Find(x => x.id == "praktika"), null));
            // The flag is set only after the push completes, so the practice block finishes once
            // the page has opened.
            m_data.block8_finished = true;
        }
        private void HandleOpenModeSelector(object sender, EventArgs e)
        {
            // Menu index 1 is passed as-is to the main page's NavigateFromMenu.
            MainPage.mainPage.NavigateFromMenu(1);
        }



    }
}
