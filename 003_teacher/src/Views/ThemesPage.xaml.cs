/*
 * Shows one topic per data-store category whose mask passes the page's mask filter, with counts of
 * questions solved, answered wrong and touched, read from Prefs. The constructor builds the topic
 * list from the shared MockDataStore config. ApplyProgress then fills each topic's progress text,
 * bar value, colour and finished flag. OnAppearing repeats that so the counts are fresh when the
 * page shows again, and calls AnimateBack on the topic last stored by SetLastTheme. The random
 * button opens a question carousel for the first topic, and the menu button hands navigation to
 * the root menu page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.views;
using Teacher.module.services;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Teacher.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ThemesPage : BaseContentPage
    {
        /// <summary>
        /// The page is its own BindingContext, so the XAML binds to this public collection; as an
        /// ObservableCollection, each added topic reaches the view.
        /// </summary>
        public ObservableCollection<ThemesPageItem> menuItems { get; set; } = new ObservableCollection<ThemesPageItem>();

        /// <summary>
        /// Null until SetLastTheme is called; OnAppearing calls AnimateBack only when it is set.
        /// </summary>
        ThemesPageItem lastTheme;
        /// <summary>
        /// Switches ApplyProgress from counting answered questions (done or errors) to counting
        /// questions with any tries.
        /// </summary>
        bool onlyAnswers;

        public ThemesPage(BitSet mask, string title = null, bool onlyAnswers = false)
		{
            InitializeComponent();

            if (title != null)
            {
                Title = title;
            }
            this.onlyAnswers = onlyAnswers;

            var itemStore = DependencyService.Get<MockDataStore>();
            var config = itemStore.config;

            // One topic per category of this question type, holding the questions of that category
            // (a category is a mask plus a name, as the data store builds them).
            config.categories.ForEach(category =>
            {
                // Categories that do not pass the page mask get no topic.
                if (!mask.IsFlagsEquils(category.mask))
                    return;
                // A question joins a topic only when its bitMask equals the category mask and its
                // category equals the category name, so a question with a matching name but
                // another mask is left out.
                var values = config.items.FindAll(itemx => itemx.bitMask == category.mask && itemx.category == category.name);
                // The topic gets this page both through its constructor and through its themesPage
                // property.
                menuItems.Add(new ThemesPageItem(this)
                {
                    themesPage = this,
                    title = category.name,
                    name = category.shortName,
                    fullName = category.GetNameWithType(),
                    category = category,
                    items = values,
                });
            });

            ApplyProgress();

            // Set last, so the binding reads menuItems after every topic and its progress are in
            // place.
            this.BindingContext = this;
        }

        /// <summary>
        /// Recomputes, for each topic, the values its row shows from the counters Prefs keeps per
        /// question; it only reads Prefs and writes topic fields, so it can run any number of
        /// times.
        /// </summary>
        private void ApplyProgress()
        {
            foreach (ThemesPageItem menuItem in menuItems) 
            {
                int successCount = 0;
                int num = 0;
                int progressSum = 0;
                menuItem.items.ForEach(question =>
                {
                    // An answered question (in answers-only mode a viewed one) adds to the progress
                    // sum; one answered right also counts as solved, one answered only wrong as an
                    // error (a question just viewed is neither).
                    if (onlyAnswers ? Prefs.GetItemTries(question) > 0 : (Prefs.GetItemDone(question) > 0 || Prefs.GetItemErrors(question) > 0))
                    {
                        progressSum++;
                        if (Prefs.GetItemDone(question) > 0)
                        {
                            successCount++;
                            return;
                        }
                        if (Prefs.GetItemErrors(question) > 0)
                        {
                            num++;
                        }
                    }
                });
                // For example, a progress sum of 5 with 3 solved and 2 errors reads "5/8" with 8
                // items, and the bar is 0.625.
                menuItem.progress = progressSum.ToString() + "/" + menuItem.items.Count.ToString();
                menuItem.progressValue = (float)progressSum / (float)menuItem.items.Count;
                // Untouched topics and fully solved ones both show 0 solved and 0 errors. A topic
                // with no questions also lands here, with a 0/0 text, and counts as finished.
                if (progressSum == 0 || successCount == menuItem.items.Count)
                {
                    menuItem.success = (0).ToString();
                    menuItem.errors = (0).ToString();
                }
                else
                {
                    menuItem.progress = progressSum.ToString() + "/" + menuItem.items.Count.ToString();
                    menuItem.progressValue = (float)progressSum / (float)menuItem.items.Count;
                    menuItem.success = successCount.ToString();
                    menuItem.errors = num.ToString();
                }

                // Teal only when every question of the topic is solved; a topic with any unsolved
                // question, untouched ones included, is red.
                menuItem.progressColor = (successCount == menuItem.items.Count && successCount == progressSum) ?
                    Color.FromArgb("#03DAC6") : Color.FromArgb("#FF0000");
                menuItem.finished = (successCount == menuItem.items.Count);
            }
        }

        protected override void OnAppearing()
        {
            // Counts are rebuilt from the stored progress each time the page shows, not only when
            // it is built.
            ApplyProgress();
            // Runs after the counts are rebuilt, on the topic stored by SetLastTheme.
            if (this.lastTheme != null)
            {
                this.lastTheme.AnimateBack();
            }
            base.OnAppearing();
        }

        async void ShowRandomMenu(object sender, EventArgs e)
        {
            var questions = new List<QuestionItem>();
            var quests = new List<QuestionItem>();
            // Read before anything else, so the page needs at least one topic holding at least one
            // question, or this indexing throws.
            var item = menuItems[0].items[0];

            if (menuItems.Count >= 2 && menuItems[0].items.Count == menuItems[1].items.Count)
            {
                for (int i = 0; i < menuItems[0].items.Count; i++)
                {
                    quests.Add(menuItems[0].items[i]);
                }

                for (int i = 0; i < menuItems[1].items.Count; i++)
                {
                    quests.Add(menuItems[1].items[i]);
                }

                for (int i = 0; i < quests.Count; i++)
                {
                    if (questions.Count < 20)
                        questions.Add(quests[i]);
                }

                for (int i = quests.Count - 1; i > 0; i--)
                {
                    if (questions.Count < 20)
                        questions.Add(quests[i]);
                }

                // The first topic's own list is replaced by a one-item list, and that topic is
                // what the question page receives.
                this.menuItems[0].items = new List<QuestionItem>();
                this.menuItems[0].items.Add(item);
            }
            else
            {
                for (int i = 0; i < menuItems[0].items.Count; i++)
                {
                    quests.Add(menuItems[0].items[i]);
                }

                for (int i = quests.Count - 1; i > 0; i--)
                {
                    if (questions.Count < 20)
                        questions.Add(quests[i]);
                }

                this.menuItems[0].items = new List<QuestionItem>();
                this.menuItems[0].items.Add(item);
            }

            // menuItems[0].items keeps this one-item list afterwards, so the ApplyProgress run by
            // the next OnAppearing counts the first topic over that single question.
            await Navigation.PushAsync(new CarouselPage(this.menuItems[0].items, "Решение случайных примеров"));
        }

        void OnMenuPressed(object sender, EventArgs e)
        {
            // Goes through the static MenuPage.rootPage, which must be set before this handler
            // runs.
            MenuPage.rootPage.NavigateFromMenu(5);
        }

        /// <summary>
        /// Remembers the topic so the next OnAppearing can call AnimateBack on it; the reference
        /// stays until another call replaces it.
        /// </summary>
        public void SetLastTheme(ThemesPageItem theme)
        {
            this.lastTheme = theme;
        }
    }
}
