/*
 * Holds the state of the plan page as bindable values. Three collections are filled from outside,
 * and the blocks 1 to 3 "finished" flags are worked out from their contents. Blocks 4 to 8 keep
 * stored flags, and every block keeps a "minimized" flag. Properties with a backing field raise
 * PropertyChanged through SetProperty. The computed flags and the plain fields raise nothing, so a
 * binding sees a new value only when something raises their name. The two small classes below are
 * items of the same page, tied to it through the BaseViewModel page reference.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Teacher.module.models;
using Teacher.module.viewModels;

namespace Teacher.module.views
{
    /// <summary>
    /// The state of MyPlanPage. Prefs.Save keeps only what the user did (the [JsonProperty] members);
    /// the lists are rebuilt on every appearance.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class MyPlanData : BaseViewModel
    {
        public ObservableCollection<MyPlanPage.MyPlanCategory> selectedCategories { get; } = new ObservableCollection<MyPlanPage.MyPlanCategory>();
        public ObservableCollection<MyPlanDocument> documents { get; } = new ObservableCollection<MyPlanDocument>();
        public ObservableCollection<MyPlanQuestionBlock> questionBlocks { get; } = new ObservableCollection<MyPlanQuestionBlock>();
        /// <summary>
        /// Plain field without [JsonProperty], so it is neither saved nor observed.
        /// </summary>
        public TypeItem selectedItem;

        /// <summary>
        /// Computed on every read, so adding or removing a category raises nothing for this name by
        /// itself.
        /// </summary>
        public bool block1_finished => selectedCategories.Count > 0;
        /// <summary>
        /// The Count guard matters because All on an empty list is true: with no documents the
        /// block is not finished, and with two documents of which one is read it gives false.
        /// </summary>
        public bool block2_finished => documents.Count > 0 && documents.All(x => x.read);
        /// <summary>
        /// Same pattern as block2: an empty block list counts as unfinished, not finished.
        /// </summary>
        public bool block3_finished => questionBlocks.Count > 0 && questionBlocks.All(x => x.finished);

        /// <summary>
        /// These are plain fields: they are saved, but assigning them notifies no binding.
        /// </summary>
        [JsonProperty] public bool block0_disabled;
        [JsonProperty] public bool block1_prevFinished;
        [JsonProperty] public bool block2_prevFinished;
        [JsonProperty] public bool block3_prevFinished;
        [JsonProperty] public bool block4_prevFinished;
        [JsonProperty] public bool block5_prevFinished;

        /// <summary>
        /// No [JsonProperty], so visibility is not saved and starts false on each new instance.
        /// </summary>
        private bool m_block0_visible, m_block8_visible;
        private bool m_block4_finished, m_block5_finished, m_block6_finished, m_block7_finished, m_block8_finished;
        private bool m_block0_minimized, m_block1_minimized, m_block2_minimized, m_block3_minimized, m_block4_minimized, m_block5_minimized, m_block8_minimized;

        public bool block0_visible { get => m_block0_visible; set => SetProperty(ref m_block0_visible, value); }
        public bool block8_visible { get => m_block8_visible; set => SetProperty(ref m_block8_visible, value); }

        /// <summary>
        /// Unlike blocks 1 to 3, these are stored flags: saved, and they raise PropertyChanged only
        /// when the value really changes.
        /// </summary>
        [JsonProperty] public bool block4_finished { get => m_block4_finished; set => SetProperty(ref m_block4_finished, value); }
        [JsonProperty] public bool block5_finished { get => m_block5_finished; set => SetProperty(ref m_block5_finished, value); }
        [JsonProperty] public bool block6_finished { get => m_block6_finished; set => SetProperty(ref m_block6_finished, value); }
        [JsonProperty] public bool block7_finished { get => m_block7_finished; set => SetProperty(ref m_block7_finished, value); }
        [JsonProperty] public bool block8_finished { get => m_block8_finished; set => SetProperty(ref m_block8_finished, value); }

        /// <summary>
        /// Saved per block; blocks 6 and 7 have no minimized flag here.
        /// </summary>
        [JsonProperty] public bool block0_minimized { get => m_block0_minimized; set => SetProperty(ref m_block0_minimized, value); }
        [JsonProperty] public bool block1_minimized { get => m_block1_minimized; set => SetProperty(ref m_block1_minimized, value); }
        [JsonProperty] public bool block2_minimized { get => m_block2_minimized; set => SetProperty(ref m_block2_minimized, value); }
        [JsonProperty] public bool block3_minimized { get => m_block3_minimized; set => SetProperty(ref m_block3_minimized, value); }
        [JsonProperty] public bool block4_minimized { get => m_block4_minimized; set => SetProperty(ref m_block4_minimized, value); }
        [JsonProperty] public bool block5_minimized { get => m_block5_minimized; set => SetProperty(ref m_block5_minimized, value); }
        [JsonProperty] public bool block8_minimized { get => m_block8_minimized; set => SetProperty(ref m_block8_minimized, value); }

        public MyPlanData(BaseContentPage c) : base(c)
        {
        }
    }

    /// <summary>
    /// A document of the plan and whether it has been read.
    /// </summary>
    public class MyPlanDocument : BaseViewModel
    {
        private bool m_read;

        public PageItem page { get; set; }
        /// <summary>
        /// Only read notifies; replacing page raises nothing.
        /// </summary>
        public bool read { get => m_read; set => SetProperty(ref m_read, value); }

        public MyPlanDocument(BaseContentPage c) : base(c)
        {
        }
    }

    /// <summary>
    /// A link of the app config's menu, shown on the plan.
    /// </summary>
    public class MyPlanLink : BaseViewModel
    {
        public string name { get; set; }
        public string link { get; set; }

        public MyPlanLink(BaseContentPage c) : base(c)
        {
        }
    }
}
