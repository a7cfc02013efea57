/*
 * Shows exam questions with each answer coloured as right or wrong, lets the user narrow them by
 * item type, and opens a carousel when an item is tapped. The constructor scores and colours a
 * copy of the given items and keeps that copy as the unfiltered source. It then builds filter
 * entries only for configured item types that actually occur among the items. Each picker
 * selection rebuilds the bound list from that source, and a tap passes the current list and the
 * tapped position to the carousel.
 */
using System.Linq;

using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;

namespace Teacher.module.views;

public partial class ExamErrorsPage : BaseContentPage
{
    private bool m_showFilter;

    public bool showFilter { get { return m_showFilter; } set { m_showFilter = value; OnPropertyChanged("showFilter"); } }
    public List<ExamCarouselItem> list { get; set; } = [];
    public List<ExamCarouselItem> srcList;
    public List<FilterItem> filterList { get; set; } = [];

    public ExamErrorsPage(List<ExamCarouselItem> items)
	{
		InitializeComponent();

        LoadFromList(items);
        // Taken after scoring so that every filter selection starts again from the full scored
        // set, not from a previously filtered list.
        srcList = new List<ExamCarouselItem>(list);

        var c = DependencyService.Get<MockDataStore>();

        // The "all" entry sits at index 0, which the picker handler treats as no filter.
        filterList.Add(new FilterItem(this, localization.Locales.generic_all));

        foreach (var i in c.config.cfg.itemTypes)
        {
            // Reset for each item type, so distinct bitmasks are counted separately per type.
            List<BitSet> processed = new List<BitSet>();

            // A type whose name already has an entry is skipped, so duplicate names yield a single
            // filter.
            if (filterList.FirstOrDefault(x => x.name == i.name) != null)
                continue;

            if (c.config.ItemTypeHasMultipleCategories(i.bitMask))
            {
                // Counts items whose bitmask matches the type, counting each distinct bitmask
                // once. The entry is added only when that count equals the type's category count:
                // a type with three categories needs three different matching masks among the
                // items.
                if (list.Count(x =>
                {
                    if (i.bitMask.IsFlagsEquils(x.dataItem.bitMask))
                    {
                        if (!processed.Contains(x.dataItem.bitMask))
                        {
                            processed.Add(x.dataItem.bitMask);
                            return true;
                        }
                        return false;
                    }
                    return false;
                })
                == c.config.GetItemTypeCategoriesCount(i.bitMask))
                {
                    filterList.Add(new FilterItem(this, i.name) { mask = i.bitMask });
                }
            }
            else
            {
                // A single-category type needs just one matching item.
                if (list.FirstOrDefault(x => i.bitMask.IsFlagsEquils(x.dataItem.bitMask)) != null)
                    filterList.Add(new FilterItem(this, i.name) { mask = i.bitMask });
            }
        }

        OnPropertyChanged("filterList");

        // Shown only when there are at least two type entries besides "all" and the picker is on
        // "all" or has no selection.
        showFilter = filterList.Count > 2 && picker.SelectedIndex <= 0;

        BindingContext = this;
	}

    private void ItemClickHandler(object? sender, EventArgs args)
    {
        Dispatcher.Dispatch(
            async () =>
            {
                var s = (BindableObject)sender;
                var item = (ExamCarouselItem)s.BindingContext;
                // Locates the tapped item in the current, possibly filtered, list by comparing
                // dataItem, so the carousel opens on it.
                var index = list.ToList().FindIndex(x => { return x.dataItem == item.dataItem; });
                await MainPage.PushAsync(new CarouselPage(list, string.Format(localization.Locales.exam_results_errors_title, list.Count), index), true);
            });
    }

    private void LoadFromList(List<ExamCarouselItem> items)
    {
        try
        {
            list = new List<ExamCarouselItem>(items);

            foreach (var item in list)
            {
                // Reset so that scoring starts from zero for each item.
                item.errors = 0;

                // Passes only if every answer is either unmarked and not right, or its markedOrder
                // points at the slot holding its own index. With sortedRightAnswers [2,0], answer
                // 2 needs order 0 and answer 0 needs order 1. A failure adds exactly one error.
                if (item.considerAnswersOrder)
                {
                    if (item.answers.All(x => (!x.marked && !item.sortedRightAnswers.Contains(item.answers.IndexOf(x))) ||
                                              x.markedOrder >= 0 && x.markedOrder < item.sortedRightAnswers.Count && item.sortedRightAnswers[x.markedOrder] == item.answers.IndexOf(x)))
                    {
                        foreach (var a in item.answers)
                        {
                            if (a.marked)
                                a.colorName = "QuestionDone";
                        }
                        continue;
                    }
                    item.errors++;
                    foreach (var a in item.answers)
                    {
                        if (a.marked)
                            a.colorName = "QuestionFailed";
                    }
                    continue;
                }

                // Each wrong mark and each missed right answer adds one error. With right {1,3}
                // and marked {1,2}, answer 2 is wrong and 3 is missed, giving 2 errors.
                foreach (var answer in item.answers)
                {
                    if (answer.marked)
                    {
                        if (item.sortedRightAnswers.Contains(item.answers.IndexOf(answer)))
                        {
                            answer.colorName = "QuestionDone";
                        }
                        else
                        {
                            answer.colorName = "QuestionFailed";
                            item.errors++;
                        }
                    }
                    else
                    {
                        if (item.sortedRightAnswers.Contains(item.answers.IndexOf(answer)))
                        {
                            // A missed right answer is highlighted only when the preference is
                            // set; otherwise it gets the neutral colour.
                            answer.colorName = Prefs.showRightAnswerInExamErrors ? "QuestionDone" : "QuestionWindowColor";
                            item.errors++;
                        }
                    }
                }
            }

            OnPropertyChanged("list");
        }
        catch (Exception)
        {
            // Returning here skips the change notification for list.
            return;
        }
    }

    private void HandlePickerSelectedIndexChanged(object? sender, EventArgs e)
    {
        Dispatcher.Dispatch(() =>
            {
                var picker = (Picker)sender;
                var sel = picker.SelectedIndex;

                // Index 0 ("all") or -1 (no selection) restores the full source list.
                if (sel <= 0)
                {
                    list = new List<ExamCarouselItem>(srcList);
                }
                else
                {
                    // Picker indices follow filterList order, so the selected entry's mask selects
                    // the items.
                    list = new List<ExamCarouselItem>(srcList.FindAll(x => { return filterList[sel].mask.IsFlagsEquils(x.dataItem.bitMask); }));
                }
                OnPropertyChanged("list");
            });
    }
}
