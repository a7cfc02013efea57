/*
 * Bindable pair of a display name and a link; both setters go through SetProperty, so bound views
 * hear about changes.
 */
namespace Teacher.module.viewModels
{
    public class LinkItem : BaseViewModel
    {
        private string m_name;

        private string m_link;

        public string name
        {
            get { return m_name; }
            set { SetProperty(ref m_name, value); }
        }

        public string link
        {
            get { return m_link; }
            set { SetProperty(ref m_link, value); }
        }

        public LinkItem(views.BaseContentPage p) : base(p) { }
    }
}
