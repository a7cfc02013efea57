/*
 * One selectable list entry with a title, a name and a selected flag, each raising changes through
 * SetProperty, plus an order field that raises none.
 */
using Teacher.module.views;

namespace Teacher.module.viewModels
{
    public class DatabaseListItem : BaseViewModel
    {
        private string m_title;
        public string title
        {
            get => m_title;
            set
            {
                SetProperty(ref m_title, value);
            }
        }

        /// <summary>
        /// Plain field, so changing it updates no binding.
        /// </summary>
        public int order;

        private string m_name;
        public string name
        {
            get => m_name;
            set
            {
                SetProperty(ref m_name, value);
            }
        }

        private bool m_selected = false;
        public bool selected
        {
            get => m_selected;
            set
            {
                SetProperty(ref m_selected, value);
            }
        }

        public DatabaseListItem(BaseContentPage cp) : base(cp)
        {
        }
    }
}
