/*
 * Lists question types and their categories from the shared config as one flat, checkable list,
 * and turns the checked rows into a new shuffled marathon saved in preferences. buildItems fills
 * the items collection once, in the constructor. Every row, whether group caption, type or
 * category, is drawn by the same code-built template, which shows or hides its parts through
 * bindings on the row's flags. Taps reach HandleGroupClick and HandleCategoryClick, which keep a
 * type's check mark in step with its categories through the owner link. HandleCreateMarathon
 * matches the leaf rows against the config's questions and hands them to addMarathon, which
 * CreateSingleMarathon also uses.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;

namespace Teacher.module.views;

public partial class MarathonCategorySelectorPage : BaseContentPage {
    /// <summary>
    /// Flat list in display order: category rows follow the type row they name as owner, and a
    /// caption comes before the first type of each group.
    /// </summary>
    public ObservableCollection<MarathonCategorySelectorItem> items { get; set; } = new();

    public MarathonCategorySelectorPage() {
        InitializeComponent();
        // The template holds this page so the views it builds can call the page's tap handlers,
        // which work on the items list.
        categoriesView.ItemTemplate = new DataTemplate(new CategoryItemTemplate(this).LoadDataTemplate);
        buildItems();
        BindingContext = this;
    }

    /// <summary>
    /// One row per question type shown in the filter, under a caption for each group, followed by
    /// its categories; a type with a single category lists only that category.
    /// </summary>
    void buildItems() {
        var config = DependencyService.Get<MockDataStore>().config;
        // A caption is added only when the group name changes between consecutive types, so types
        // of one group must be adjacent in itemTypes to share one caption.
        string lastGroup = null;
        foreach(var typ in config.cfg.itemTypes) {
            // Types that the preferences mark as not selected get no rows, so a group whose types
            // are all skipped gets no caption either.
            if(!Prefs.GetCategorySelected(typ.bitMask, true))
                continue;
            if(!string.IsNullOrEmpty(typ.group) && typ.group != lastGroup)
                items.Add(new MarathonCategorySelectorItem(typ.group, false, new BitSet(), this) { isGroupCaption = true, group = typ.group });
            // Updated for empty groups too, so a group that resumes after an ungrouped type gets a
            // second caption.
            lastGroup = typ.group;

            // The type row is flagged isCategory; the click handler uses that flag to copy the
            // row's check to its categories.
            var type = new MarathonCategorySelectorItem(typ.name, false, typ.bitMask, this) { isCategory = true, group = typ.group };
            items.Add(type);
            // With the no-category tag each type is a plain row with no children, which the click
            // handler leaves unlinked and creation matches by mask alone.
            if(config.cfg.HasTag("no-category")) {
                type.isCategory = false;
                continue;
            }
            bool hasMultipleCategories = config.ItemTypeHasMultipleCategories(typ.bitMask);
            var categories = config.categories.FindAll(x => typ.bitMask.IsFlagsEquils(x.mask));
            // Category rows keep the short name for question matching, and get the type text as
            // extraName only when the config reports several categories for the type.
            foreach(var cat in categories)
                items.Add(new MarathonCategorySelectorItem(Prefs.useFullCategories ? cat.name : cat.shortName, false, cat.mask, this) {
                    owner = type, group = typ.group, shortCategoryName = cat.shortName,
                    extraName = hasMultipleCategories ? config.ItemTypeToString(cat.mask) : null
                });
            // A type with exactly one category keeps only the category row, which still names the
            // removed type as owner; a type with no matching category stays as a leaf row.
            if(categories.Count == 1)
                items.Remove(type);
        }
        // Marks the first row so the template draws its caption without the 30-unit top margin.
        if(items.Count > 0)
            items[0].isFirst = true;
    }

    /// <summary>
    /// Sets every non-caption row of the tapped caption's group; e.g. with two of three rows
    /// checked all three become checked, and a second tap clears all three.
    /// </summary>
    void HandleGroupClick(object sender, EventArgs e) {
        var caption = (MarathonCategorySelectorItem)((BindableObject)sender).BindingContext;
        var rows = items.Where(x => !x.isGroupCaption && x.group == caption.group).ToList();
        // The group is switched on unless all its rows already are.
        bool check = !rows.All(x => x.isChecked);
        rows.ForEach(x => x.isChecked = check);
    }

    /// <summary>
    /// Toggles one row and keeps type and category rows consistent in both directions.
    /// </summary>
    void HandleCategoryClick(object sender, EventArgs e) {
        var item = (MarathonCategorySelectorItem)((BindableObject)sender).BindingContext;
        item.isChecked = !item.isChecked;
        if(item.isCategory) {
            // Checking or clearing a type row gives every category row under it the same value.
            foreach(var x in items.Where(x => x.owner == item))
                x.isChecked = item.isChecked;
        }
        else if(item.owner != null) {
            // With categories A and B, checking A leaves the type clear and then checking B checks
            // it; for a single-category type the owner is no longer in items, so only that
            // detached row changes.
            item.owner.isChecked = items.Where(x => x.owner == item.owner).All(x => x.isChecked);
        }
    }

    /// <summary>
    /// Nothing is saved when the checked rows match no question; otherwise the marathon is stored
    /// before navigating.
    /// </summary>
    async void HandleCreateMarathon(object sender, EventArgs e) {
        await CallFilter.Call(this, 1f, async () => {
            var config = DependencyService.Get<MockDataStore>().config;
            // Only rows without rows of their own pick questions: a category by its type and name, a
            // type without categories by its type.
            var picked = items.Where(x => x.isChecked && !x.isGroupCaption && !items.Any(y => y.owner == x)).ToList();
            // A question is taken once even if several picked rows match it, since the search runs
            // over config.items; type rows have no short name and match by IsFlagsEquils, category
            // rows need an exact mask and the same short category.
            var questions = config.items.FindAll(q => picked.Any(x => x.shortCategoryName == null
                ? x.mask.IsFlagsEquils(q.bitMask)
                : x.mask == q.bitMask && x.shortCategoryName == q.shortCategory));
            if(questions.Count == 0) {
                await DisplayAlert(localization.Locales.generic_error, localization.Locales.marathon_please_select_category, "OK");
                return;
            }
            // The name is the picked rows' names joined by commas, e.g. "A, B".
            addMarathon(string.Join(", ", picked.Select(x => x.categoryName)), questions);

            // Back to the marathon list, past the creation mode selector.
            var below = Navigation.NavigationStack.ElementAtOrDefault(Navigation.NavigationStack.Count - 2);
            // ElementAtOrDefault yields null when the stack holds fewer than two pages, so the
            // check fails and only this page is popped.
            if(below is MarathonCreationModeSelectorPage)
                Navigation.RemovePage(below);
            await MainPage.PopAsync(true);
        });
    }

    /// <summary>
    /// A marathon over every question, for databases with one category or none; false (after an
    /// alert) when there is no question.
    /// </summary>
    public static async Task<bool> CreateSingleMarathon(BaseContentPage page) {
        // Takes the config's whole question list, with no filter from the category preferences.
        var questions = DependencyService.Get<MockDataStore>().config.items;
        if(questions.Count == 0) {
            await page.DisplayAlert(localization.Locales.generic_error, localization.Locales.generic_empty_list, "OK");
            return false;
        }
        addMarathon(localization.Locales.marathon_type_all_questions, questions);
        return true;
    }

    /// <summary>
    /// Appends a marathon of the questions, in shuffled order, to the stored list.
    /// </summary>
    static void addMarathon(string name, List<QuestionItem> questions) {
        // Reads, appends to and writes back the whole stored list.
        var marathons = Prefs.GetMarathonList();
        // The creation time is stored as the tick count of local time.
        var marathon = new Marathon { name = name, dateCreated = DateTime.Now.Ticks };
        // Only question ids are stored, one per question.
        marathon.questions.AddRange(questions.ConvertAll(x => new MarathonQuestion { id = x.id }));
        ClientExtensions.Shuffle(marathon.questions);
        marathons.list.Add(marathon);
        Prefs.SetMarathonList(marathons);
    }

    /// <summary>
    /// Builds each row view in code; every view holds the parts for both captions and entries and
    /// hides those that the row's flags exclude.
    /// </summary>
    private sealed class CategoryItemTemplate {
        private readonly MarathonCategorySelectorPage root;

        internal CategoryItemTemplate(MarathonCategorySelectorPage root) {
            this.root = root;
        }

        internal object LoadDataTemplate() {
            var itemLayout = new VerticalStackLayout {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start
            };
            // Two copies of the caption block, only one visible per row by isFirst: the first
            // caption sits flush with the top, later ones get 30 units above.
            itemLayout.Children.Add(createGroupBlock(
                new Binding("isFirst", converter: converter("InvertedBoolConverter")), new Thickness(0, 30, 0, 5)));
            itemLayout.Children.Add(createGroupBlock(new Binding("isFirst"), new Thickness(0, 0, 0, 5)));
            itemLayout.Children.Add(createCategoryRow());
            return itemLayout;
        }

        private VerticalStackLayout createGroupBlock(BindingBase visibility, Thickness captionMargin) {
            var block = new VerticalStackLayout {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start
            };
            block.SetBinding(VisualElement.IsVisibleProperty, visibility);
            // The whole block, not only the caption, takes the group tap.
            block.Behaviors.Add(createTapBehavior(root.HandleGroupClick));

            var caption = new VerticalStackLayout {
                Margin = captionMargin,
                Padding = new Thickness(10),
                Style = style("CategoryTitleVerticalStackLayout"),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            // For non-caption rows the block can stay visible while its caption is hidden.
            caption.SetBinding(VisualElement.IsVisibleProperty, new Binding("isGroupCaption"));

            var title = new Label {
                Style = style("SecondaryTextLabel"),
                FontAttributes = FontAttributes.Bold,
                Text = localization.Locales.category_filter_group,
                HorizontalOptions = LayoutOptions.Fill
            };
            title.SetBinding(Label.FontSizeProperty, new Binding("contentPage.secondaryFontSize"));
            caption.Children.Add(title);

            var name = new Label {
                Style = style("SecondaryTextLabel"),
                HorizontalOptions = LayoutOptions.Fill
            };
            name.SetBinding(Label.FontSizeProperty, new Binding("contentPage.secondaryFontSize"));
            name.SetBinding(Label.TextProperty, new Binding("categoryName"));
            caption.Children.Add(name);

            block.Children.Add(caption);
            return block;
        }

        private Grid createCategoryRow() {
            var row = new Grid {
                Padding = new Thickness(10),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto)),
                ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Auto),
                    new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star)),
                ColumnSpacing = 10
            };
            // Caption rows hide this row, so each item shows either a caption or a checkable
            // entry.
            row.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("isGroupCaption", converter: converter("InvertedBoolConverter")));
            row.Behaviors.Add(createTapBehavior(root.HandleCategoryClick));

            var ownerIndent = new VerticalStackLayout {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Fill
            };
            Grid.SetColumn(ownerIndent, 0);
            // The indent column shows by hasOwner; inside it the 10-unit spacer shows only for
            // rows not flagged isCategory.
            ownerIndent.SetBinding(VisualElement.IsVisibleProperty, new Binding("hasOwner"));
            var subIndent = new VerticalStackLayout {
                WidthRequest = 10,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill
            };
            subIndent.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("isCategory", converter: converter("InvertedBoolConverter")));
            ownerIndent.Children.Add(subIndent);
            row.Children.Add(ownerIndent);

            // Both marks share column 1 and only one is visible, chosen by isChecked.
            row.Children.Add(createMark(new Binding("isChecked"), "ico_mark_on.png"));
            row.Children.Add(createMark(
                new Binding("isChecked", converter: converter("InvertedBoolConverter")), "ico_mark_off.png"));

            var texts = new VerticalStackLayout {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(texts, 2);
            // Rows flagged isCategory get a bold name, other rows a regular one; both show
            // categoryName.
            texts.Children.Add(createNameLabel(new Binding("isCategory"), true));
            texts.Children.Add(createNameLabel(
                new Binding("isCategory", converter: converter("InvertedBoolConverter")), false));

            var extra = new Label {
                Style = style("MainTextLabel"),
                VerticalTextAlignment = TextAlignment.Center
            };
            // The extra line stays hidden when extraName is null or empty.
            extra.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("extraName", converter: converter("IsNotNullOrEmptyConverter")));
            extra.SetBinding(Label.FontSizeProperty, new Binding("contentPage.secondaryFontSize"));
            extra.SetBinding(Label.TextProperty, new Binding("extraName"));
            texts.Children.Add(extra);

            row.Children.Add(texts);
            return row;
        }

        private Image createMark(BindingBase visibility, string source) {
            var mark = new Image {
                Style = style("MenuIconImage"),
                WidthRequest = 20,
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(mark, 1);
            mark.SetBinding(VisualElement.IsVisibleProperty, visibility);
            // The source is the same for every row, so it is set once through the markup
            // extension; only visibility is bound.
            mark.SetValue(Image.SourceProperty,
                ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)new ImageResourceExtension { Source = source })
                .ProvideValue(null));
            return mark;
        }

        private Label createNameLabel(BindingBase visibility, bool bold) {
            var label = new Label {
                Style = style("MainTextLabel"),
                VerticalTextAlignment = TextAlignment.Center
            };
            if(bold)
                label.FontAttributes = FontAttributes.Bold;
            label.SetBinding(VisualElement.IsVisibleProperty, visibility);
            label.SetBinding(Label.FontSizeProperty, new Binding("contentPage.mainFontSize"));
            label.SetBinding(Label.TextProperty, new Binding("categoryName"));
            return label;
        }

        private static AnimatedTapBehavior createTapBehavior(System.EventHandler handler) {
            var tap = new AnimatedTapBehavior { PressedOpacity = 0.8 };
            tap.Tapped += handler;
            return tap;
        }

        private Style style(string key) {
            // A missing key or a resource of another type gives null through the as cast.
            return resource(key) as Style;
        }

        private IValueConverter converter(string key) {
            return resource(key) as IValueConverter;
        }

        /// <summary>
        /// Looks in the page's resources first, then the application's, and returns null when
        /// neither has the key or there is no current application.
        /// </summary>
        private object resource(string key) {
            if(root.Resources.TryGetValue(key, out var value))
                return value;
            var application = Application.Current;
            if(application != null && application.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
