/*
 * Groups a list of questions into numbered blocks, shows them in a collection with progress
 * colours, and opens a tapped block's questions in a CarouselPage. Both constructors copy the
 * questions into Result and dispatch LoadBody, which fills filteredList (bound through
 * BindingContext = this) and then calls UpdateErrors. UpdateErrors runs again each time the page
 * reappears. In normal mode, progress comes from per-question Prefs counters; in marathon mode, it
 * comes from the answers stored on the Marathon. selectedCategory remembers the last opened block,
 * so OnAppearing can scroll back to it and animate it.
 */
using System;
using System.Collections.Generic;
using Teacher.module.models;
using Teacher.module.viewModels;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.services;
using Teacher.module.views;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using localization;
using Teacher.module.extensions;

namespace Teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionBlocksPage : BaseContentPage
    {
        /// <summary>
        /// One block of questions, held in itemsPack, plus its bindable display state: scale,
        /// opacity and trX drive the animations, and text, errors and color show progress. LoadBody
        /// reads filterCategory, mask and iterator to decide which block a question joins and how a
        /// new block is numbered.
        /// </summary>
        public class ListItem: BaseViewModel
        {
            float fScale;
            public float scale
            {
                get { return fScale; }
                set { SetProperty(ref fScale, value); }
            }
            float fOpacity;
            public float opacity
            {
                get { return fOpacity; }
                set { SetProperty(ref fOpacity, value); }
            }
            float ftrX;
            public float trX
            {
                get { return ftrX; }
                set { SetProperty(ref ftrX, value); }
            }
            public List<QuestionItem> itemsPack;
            Color fcolor;
            public Color color
            {
                get { return fcolor; }
                set { SetProperty(ref fcolor, value); }
            }
            string ftext;
            public string text
            {
                get { return ftext; }
                set { SetProperty(ref ftext, value); }
            }
            string fdesc;
            public string desc
            {
                get { return fdesc; }
                set { SetProperty(ref fdesc, value); }
            }
            string ferrors;
            public string errors
            {
                get { return ferrors; }
                set { SetProperty(ref ferrors, value); }
            }
            string fcategory;
            public string category
            {
                get { return fcategory; }
                set { SetProperty(ref fcategory, value); }
            }
            public string titleCategory;
            public string filterCategory;
            public int iterator;
            public BitSet mask;

            /// <summary>
            /// Drops to 0.98 scale and half opacity, then raises the scale by 0.005 about every 10
            /// ms, so it takes roughly four steps; opacity rises 0.05 per step. Both are then set
            /// to exactly 1 so float rounding leaves no residue.
            /// </summary>
            public async System.Threading.Tasks.Task AnimateClick()
            {
                scale = 0.98f;
                opacity = 0.5f;
                while(scale < 1)
                {
                    scale = Math.Min(scale + 0.005f, 1);
                    opacity += 0.05f;
                    await System.Threading.Tasks.Task.Delay(10);
                }
                scale = 1;
                opacity = 1;
            }

            /// <summary>
            /// Shifts the block 20 units, holds it for 300 ms, then slides it back one unit per
            /// roughly 10 ms, about 200 ms in total.
            /// </summary>
            public async System.Threading.Tasks.Task AnimateBack()
            {
                trX = 20;
                await System.Threading.Tasks.Task.Delay(300);
                while(trX > 0)
                {
                    trX -= 1;
                    await System.Threading.Tasks.Task.Delay(10);
                }
            }

            /// <summary>
            /// The backing fields are set directly, so a new block starts at full size and opacity
            /// without going through SetProperty.
            /// </summary>
            public ListItem(BaseContentPage content) : base(content)
            {
                itemsPack = new List<QuestionItem>();

                fScale = 1;
                fOpacity = 1;
            }
        }

        /// <summary>
        /// LoadBody clears and refills this collection; UpdateErrors, Select and SelectFromContinue
        /// read it. Because it is observable, each Add appears in the bound view.
        /// </summary>
        ObservableCollection<ListItem> _filteredList = new ObservableCollection<ListItem>();
        public ObservableCollection<ListItem> filteredList
        {
            get { return _filteredList; }
            set { _filteredList = value; }
        }

        /// <summary>
        /// May hold null entries (the marathon constructor yields null for ids not found in the
        /// store); LoadBody skips them.
        /// </summary>
        List<QuestionItem> Result;
        ListItem selectedCategory;
        /// <summary>
        /// Set only while the click animation runs, so taps during it are ignored.
        /// </summary>
        bool isClickDisabled = false;
        /// <summary>
        /// A non-null value switches LoadBody, UpdateErrors and ShowItemsPack to marathon
        /// behaviour.
        /// </summary>
        Marathon marathon;
        bool onlyAnswers;

        public QuestionBlocksPage(List<QuestionItem> input, string title = null, bool onlyAnswers = false)
        {
            InitializeComponent();
            this.onlyAnswers = onlyAnswers;
            // A copy, so later changes to the caller's list do not alter the grouping.
            Result = new List<QuestionItem>(input);
            BindingContext = this;
            if (title != null)
            {
                Title = title;
            }

            // Dispatched, so that the callers' push of this page comes first and the loading popup
            // opens over it.
            Dispatcher.Dispatch(LoadBody);
        }

        public QuestionBlocksPage(Marathon marathon) 
        {
            InitializeComponent();
            this.marathon = marathon;
            var store = DependencyService.Get<MockDataStore>();
            // Each marathon question is resolved by id to the store's QuestionItem. If every id
            // fails to match, LoadBody shows an alert and pops the page.
            Result = new List<QuestionItem>(this.marathon.questions.ConvertAll<QuestionItem>(x => store.config.items.FirstOrDefault(y => y.id == x.id)));
            BindingContext = this;
            Title = Locales.questions_block_marathon_prefix + ": " + marathon.name;

            Dispatcher.Dispatch(LoadBody);
        }

        /// <summary>
        /// The flag is cleared before ShowItemsPack is awaited, so it guards only the animation,
        /// not the navigation.
        /// </summary>
        public async void ItemClickHandler(object sender, EventArgs args)
        {
            if (isClickDisabled) return;
            BindableObject btn = (BindableObject)sender;
            var it = (ListItem)btn.BindingContext;
            isClickDisabled = true;
            await it.AnimateClick();
            isClickDisabled = false;
            await ShowItemsPack(it);
        }

        /// <summary>
        /// For each block, counts attempted, done and erroneous questions, then sets text, errors
        /// and color. For example, a block of 10 with 4 attempted and 1 error shows "4/10" with an
        /// error note; 10 attempted and all done shows "10/10" in the final colour.
        /// </summary>
        public void UpdateErrors()
        {
            var store = DependencyService.Get<MockDataStore>();
            foreach (var it in filteredList)
            {
                int errorCount = 0;
                int attemptedCount = 0;
                int doneCount = 0;
                if(marathon == null)
                {
                    foreach (var q in it.itemsPack)
                    {
                        // Errors are summed from stored counts, so one question can add more than
                        // one. Attempted and done count questions whose tries or done counter is
                        // positive.
                        errorCount += Prefs.GetItemErrors(q);
                        if(Prefs.GetItemTries(q) > 0)
                        {
                            attemptedCount++;
                        }
                        if (Prefs.GetItemDone(q) > 0)
                        {
                            doneCount++;
                        }
                    }
                } else
                {
                    foreach (var q in it.itemsPack)
                    {
                        if(q != null)
                        {
                            // A marathon question counts as attempted only if the marathon stored
                            // at least one answer for it. It is done when every stored answer is
                            // among rightAnswers; otherwise it adds one error.
                            var dataQ = marathon.questions.FirstOrDefault(x => x.id == q.id);
                            if (dataQ != null && dataQ.answers.Count > 0)
                            {
                                if(dataQ.answers.All(y => q.rightAnswers.Contains(y)))
                                {
                                    doneCount ++;
                                } else
                                {
                                    errorCount ++;
                                }
                                attemptedCount++;
                            }
                        }
                    }
                }
                

                // Nothing attempted yet: shows "0/N" in the neutral colour that new blocks also
                // start with.
                if (attemptedCount == 0)
                {
                    it.text = string.Format("{0}/{1}", 0, it.itemsPack.Count);
                    it.color = Color.FromArgb("#cccccc");
                    continue;
                }
                // Partly attempted: the colour depends on whether any errors were counted.
                if (attemptedCount < it.itemsPack.Count)
                {
                    it.text = string.Format("{0}/{1}", attemptedCount, it.itemsPack.Count);
                    it.errors = errorCount > 0 ?  (marathon != null ? string.Format($"   {errorCount} ошибок") : string.Format("   {0} ошибок", errorCount)) : "";
                    if(errorCount > 0)
                    {
                        it.color = Color.FromArgb("#ff7307");
                    } else
                    {
                        it.errors = "";
                        it.color = Color.FromArgb("#f0380e");
                    }
                    continue;
                }
                else
                {
                    it.text = string.Format("{0}/{1}", attemptedCount, it.itemsPack.Count);
                    it.errors = errorCount > 0 ? (marathon != null ? string.Format($"   {errorCount} ошибок") : string.Format("   {0} ошибок", errorCount)) : "";
                    // In normal mode, this can hold with zero errors (tried but not marked done).
                    // In that case the watched label replaces the error note.
                    if (doneCount < attemptedCount)
                    {
                        it.color = Color.FromArgb("#ff7307");
                        if(errorCount == 0)
                        {
                            it.errors = Locales.generic_watched;
                        }
                        continue;
                    }
                    // Every question was attempted and every attempted one is done.
                    it.color = Color.FromArgb("#09bc8a");
                }
            }
        } 

        async void LoadBody()
        {
            // All returns true for an empty list too, so empty input also shows the alert and
            // leaves the page.
            if(Result.All(x => x == null))
            {
                await DisplayAlert(Locales.generic_attension, "То, что вы ищите, находится в разделе \"Марафон\"", "OK");
                await Navigation.PopAsync();
                return;
            }

            PleaseWaitPopup loading;
            if(marathon != null)
            {
                loading = new PleaseWaitPopup("Загрузка...");
            } else
            {
                loading = new PleaseWaitPopup(Locales.generic_loading);
            }
            loading.Show();

            // The delay and yield let the popup render before the grouping loop occupies the UI
            // thread.
            await Task.Delay(200);
            await Task.Yield();
            try
            {
                filteredList.Clear();
                var store = DependencyService.Get<MockDataStore>();

                int j = 0;
                for (int i = 0; i < Result.Count; i++)
                {
                    if (Result[i] != null)
                    {
                        ListItem sc = null;
                        // A stored value of -1 means a block size of 100.
                        int blockSize = Prefs.questionBlockSize == -1 ? 100 : Prefs.questionBlockSize;
                        
                        if (marathon == null)
                        {
                            // A question joins the first non-full block with the same
                            // shortCategory and the same bitMask. In marathon mode, it joins the
                            // first non-full block regardless of category, so blocks fill strictly
                            // in order.
                            sc = filteredList.FirstOrDefault(x => x.filterCategory == Result[i].shortCategory && x.itemsPack.Count < blockSize && x.mask == Result[i].bitMask);
                        }
                        else
                        {
                            sc = filteredList.FirstOrDefault(x => x.itemsPack.Count < blockSize);
                        }
                        if (sc == null)
                        {
                            if (marathon != null)
                            {

                                // Marathon blocks are simply numbered 1, 2, 3 in creation order.
                                j++;
                            }
                            else
                            {
                                // The number continues from the last block of the same
                                // shortCategory. For example, 250 questions with size 100 give
                                // blocks 1, 2 and 3. A different mask in the same category also
                                // continues the numbering rather than restarting at 1.
                                j = 1;
                                for (int t = filteredList.Count - 1; t >= 0; t--)
                                {
                                    if (filteredList[t].filterCategory == Result[i].shortCategory)
                                    {
                                        j = filteredList[t].iterator + 1;
                                        break;
                                    }
                                }
                                
                            }
                            
                            // The heading is the page Title in marathon mode, otherwise the
                            // question's category, followed by the block number.
                            sc = new ListItem(this)
                            {
                                mask = Result[i].bitMask,
                                color = Color.FromArgb("#cccccc"),
                                category = (marathon != null ? Title : Result[i].category) + " " + j.ToString(),
                                filterCategory = Result[i].shortCategory,
                                titleCategory = Result[i].categoryWithType,
                                iterator = j
                            };

                            filteredList.Add(sc);
                        }

                        sc.itemsPack.Add(Result[i]);
                    }
                }
            }
            catch (Exception)
            {
            }
            // Closed with the blocks built, before callers waiting for them push pages over this one.
            await loading.Close();
            // Runs after grouping, so the neutral colour set at creation is replaced by real
            // progress.
            UpdateErrors();
            await Task.Delay(200);
            await Task.Yield();

            // Shown once; the flag is persisted in Prefs.
            if(!Prefs.questionBlocksTipsShown)
            {
                await DisplayAlert(Locales.generic_attension, "\"Блок вопросов\" - это одна или несколько групп вопросов\n\nЗначение \"Блок вопросов\" для текущей категории: " + Prefs.questionBlockSize.ToString() + "\n\nЭто значение может повлиять на корректность прохождения блоков. Поэтому если вы хотите зайти, например, в упражнение \"Количество в пределах 100\" и проходить его по порядку, то изменить соотвествующее значение в соответствующей категории на 100 (или больше) в настройках программы (раздне Поддержка, категория Продавец)", "OK");
                Prefs.questionBlocksTipsShown = true;
            }
        }

        /// <summary>
        /// Runs on first display and on return from CarouselPage. AnimateBack is not awaited, so it
        /// runs alongside the scroll. UpdateErrors picks up progress made in the carousel.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if(selectedCategory != null)
            {
                selectedCategory.AnimateBack();
                ItemsPackCollection.ScrollTo(selectedCategory, -1, ScrollToPosition.MakeVisible, true);
            }
            UpdateErrors();
        }

        /// <summary>
        /// Remembers the block for OnAppearing, awaits the ad hook if one is set, then pushes the
        /// carousel. The start index is the selected question's position, or -1 when none is given.
        /// </summary>
        async Task ShowItemsPack(ListItem it, QuestionItem selected = null)
        {
            selectedCategory = it;

            if(ApiManager.InterstitialAdsEvent != null)
            {
                await ApiManager.InterstitialAdsEvent();
            }

            if (marathon != null)
            {
                // The marathon overload receives the Marathon instead of the title and flags used
                // in normal mode.
                await Navigation.PushAsync(new CarouselPage(it.itemsPack, this.marathon, selected != null ? it.itemsPack.IndexOf(selected) : -1));
            }
            else
            {
                await Navigation.PushAsync(new CarouselPage(it.itemsPack, it.titleCategory, selected != null ? it.itemsPack.IndexOf(selected) : -1, false, false, false, onlyAnswers));
            }

        }

        /// <summary>
        /// Matches by List.Contains, that is by equality of the item, and opens each block that
        /// contains it.
        /// </summary>
        public void Select(QuestionItem dataItem)
        {
            for (int i = 0; i < filteredList.Count; i++)
            {
                if (filteredList[i].itemsPack.Contains(dataItem))
                {
                    ShowItemsPack(filteredList[i], dataItem);
                }
            }
        }

        /// <summary>
        /// Opens the block holding the question the home screen continues from.
        /// </summary>
        public async Task SelectFromContinue(QuestionItem dataItem)
        {
            // Matches by id, so another instance of the same question still finds its block; if no
            // block holds it, nothing opens.
            var it = filteredList.FirstOrDefault(x => x.itemsPack.Exists(y => y.id == dataItem.id));
            if (it != null)
                await ShowItemsPack(it, it.itemsPack.Find(y => y.id == dataItem.id));
        }

        void HeaderClick(object sender, EventArgs e)
        {
            // Navigates to menu entry 1 through the root page.
            MenuPage.rootPage.NavigateFromMenu(1);
        }

        void ChoicesClick(object sender, EventArgs e)
        {
            // Shows the page title in an alert; the returned task is not awaited.
            DisplayAlert(Locales.generic_hint, Title, "OK");
        }
    }
}
