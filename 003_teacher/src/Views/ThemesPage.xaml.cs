using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using teacher.module.Extensions;
using teacher.module.Models;
using teacher.module.Views;
using teacher.Models;
using teacher.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ThemesPage : BaseContentPage
    {
        public ObservableCollection<Item> menuItems { get; set; } = new ObservableCollection<Item>();

        Item lastTheme;

        public ThemesPage(QuestionTypeMask mask, string title = null)
		{
            InitializeComponent();

            if (title != null)
            {
                Title = title;
            }

            int count = 1;
            var itemStore = DependencyService.Get<MockDataStore>();
            var config = itemStore.config;

            // This decides which branch builds the topics, and each branch gives a different
            // label, description and colour.
            bool hasMultipleCategories = config.ItemTypeHasMultipleCategories(mask);

            var resultMask = QuestionTypeMask.None;
            // The "decimals" tag in the config is passed to QuestionType.Load for every topic.
            bool decimals = config.cfg.HasTag("decimals");
            if (hasMultipleCategories)
            {
                config.categories.ForEach(category =>
                {
                    // Only questions whose type bits overlap the mask and whose topic index
                    // matches this category are kept.
                    var masks = itemStore.GetMasksByPredicate(itemx => ((itemx.questionTypeId & (int)mask) != 0) && (itemx.topicId == itemStore.GetTopicIndexById(category.id)));
                    var values = QuestionType.Load(masks, decimals);
                    menuItems.Add(new Item
                    {
                        category = 'А'.ToString()[0] + count++,
                        title = category.title,
                        description = "",
                        items = values,
                        color = "#5bb954",
                        mask = (int)mask,
                        categoryId = category.id,
                    });
                });
            }
            else
            {
                config.categories.ForEach(category =>
                {
                    var masks = itemStore.GetMasksByPredicate(itemx => ((itemx.questionTypeId & (int)mask) > 0) && (itemx.topicId == itemStore.GetTopicIndexById(category.id)));
                    var values = QuestionType.Load(masks, decimals);
                    // This collects the union of every mask found across the categories.
                    resultMask |= masks.Aggregate(QuestionTypeMask.None, (a, b) => a | b);
                    menuItems.Add(new Item
                    {
                        category = '0'.ToString()[0] + count++,
                        title = category.title,
                        description = "Попробуй-ка эти задания!",
                        items = values,
                        color = "#E1490B",
                        mask = (int)mask,
                        categoryId = category.id,
                    });
                });
            }

            ApplyProgress();

            // The page is its own binding source, so the XAML binds directly to menuItems.
            this.BindingContext = this;
        }

        private void ApplyProgress()
        {
            foreach (Item menuItem in menuItems) 
            {
                int successCount = 0;
                int num = 0;
                int progressSum = 0;
                menuItem.items.ForEach(question =>
                {
                    TaskLabel taskLabel = TaskLabelStore.Instance().GetLabel(new int?(question.id));
                    if (taskLabel != null)
                    {
                        if (taskLabel.progress != null)
                        {
                            progressSum += taskLabel.progress.GetValueOrDefault();
                        }
                        // Status -1 and status 1 are both counted as solved; any other status only
                        // adds to the progress sum.
                        if (taskLabel.status == -1)
                        {
                            successCount++;
                            return;
                        }
                        if (taskLabel.status == 1)
                        {
                            successCount++;
                            return;
                        }
                    }
                });
                // Attempted minus solved is the number shown as errors. For example, a progress
                // sum of 5 with 3 solved gives 2 errors; with 8 items the label reads "5/8" and
                // the bar is 0.625.
                num = progressSum - successCount;
                menuItem.progress = progressSum.ToString() + "/" + menuItem.items.Count.ToString();
                // This is float division, so an empty topic gives NaN (0/0) rather than an
                // exception.
                menuItem.progressValue = (float)progressSum / (float)menuItem.items.Count;
                // A topic with nothing attempted, or with every item solved, shows zero for both
                // its solved and its error counts.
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

                // The bar is the first colour only when every item is solved and the progress sum
                // equals that solved count; in every other case it is red.
                menuItem.progressColor = (successCount == menuItem.items.Count && successCount == progressSum) ?
                    UIExtensions.GetColor("#03DAC6") : UIExtensions.GetColor("#FF0000");
                menuItem.finished = (successCount == menuItem.items.Count);
            }
        }

        protected override void OnAppearing()
        {
            // Counts are rebuilt from the label store each time the page shows, not only when it
            // is built.
            ApplyProgress();
            // The theme recorded through SetLastTheme is animated back when the page shows again.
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
            // Taken before the first topic's list is replaced below, so this needs at least one
            // topic holding at least one item, or the indexer throws.
            var item = menuItems[0].items[0];

            // Both of the first two topics are pooled only when their lists have the same length.
            // Otherwise only the first topic is used.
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
                    // The random set is capped at 20 questions. Further items in the pool are
                    // passed over.
                    if (questions.Count < 20)
                        questions.Add(quests[i]);
                }

                for (int i = quests.Count - 1; i > 0; i--)
                {
                    if (questions.Count < 20)
                        questions.Add(quests[i]);
                }

                // The first topic's own list is replaced by a one-item list, and that topic is
                // what ItemsPage receives.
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

            await Navigation.PushAsync(new ItemsPage(this.menuItems[0], title: "Решение случайных примеров", themesPage: this, btnBack: false, isRandom: true));
        }

        void OnMenuPressed(object sender, EventArgs e)
        {
            MenuPage.rootPage.NavigateFromMenu((int)MenuItemType.MENU_PAGE);
        }

        public void SetLastTheme(Item theme)
        {
            this.lastTheme = theme;
        }
    }
}
