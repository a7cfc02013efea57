using Teacher.module.models;
using Teacher.module.viewModels;

namespace Teacher.module.views
{
    /// <summary>
    /// A question type offered on MyPlanCategoriesSelectorPage; isOn is saved as its category selection.
    /// </summary>
    public class MyPlanCategoriesSelectorPageItem : BaseViewModel
    {
        private string m_text;
        private string m_imageResource;
        private bool m_isOn;

        public BitSet mask;

        public string text { get => m_text; set => SetProperty(ref m_text, value); }
        public string imageResource { get => m_imageResource; set => SetProperty(ref m_imageResource, value); }
        public bool isOn { get => m_isOn; set => SetProperty(ref m_isOn, value); }

        public MyPlanCategoriesSelectorPageItem(BaseContentPage c) : base(c)
        {
        }
    }
}
