/*
 * One checkbox row for binding, with a title and a checked state that raise a change on every
 * assignment, plus a BitSet mask that the caller supplies.
 */
using Teacher.module.models;

namespace Teacher.module.viewModels
{
    public class CheckboxItem : BaseViewModel
    {
        public BitSet mask;

        private string m_title;
        public string title
        {
            get => m_title;
            set
            {
                m_title = value;
                OnPropertyChanged();
            }
        }

        private bool m_isChecked;
        public bool isChecked
        {
            get => m_isChecked;
            set
            {
                m_isChecked = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Leaves mask null; only the four-argument constructor sets it.
        /// </summary>
        public CheckboxItem(views.BaseContentPage contentPage) : base(contentPage)
        {
            title = string.Empty;
            isChecked = false;
        }
        public CheckboxItem(views.BaseContentPage contentPage, string title, bool isChecked, BitSet mask) : base(contentPage)
        {
            // mask is assigned before isChecked, so it is already in place when the isChecked
            // change goes out.
            this.title = title;
            this.mask = mask;
            this.isChecked = isChecked;
        }
    }
}
