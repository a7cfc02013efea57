/*
 * A named filter entry with its own BitSet mask; the constructor sets the name, which raises
 * changes through SetProperty.
 */
using Teacher.module.models;
using Teacher.module.views;

namespace Teacher.module.viewModels
{
    public class FilterItem : BaseViewModel
    {
        public BitSet mask = new BitSet();

        private string m_name;
        public string name
        {
            get => m_name;
            set
            {
                SetProperty(ref m_name, value);
            }
        }

        public FilterItem(BaseContentPage content, string n) : base(content)
        {
            name = n;
        }
    }
}
