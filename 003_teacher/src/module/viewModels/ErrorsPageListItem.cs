/*
 * Represents one row in a list of question errors: the required QuestionItem it refers to, an
 * errors text, a title, flags for a remove button and for highlighting, a plain order field, and a
 * scale that AnimateClick animates.
 */
using System.Threading.Tasks;
using Teacher.module.models;
using Teacher.module.views;

namespace Teacher.module.viewModels
{
    public class ErrorsPageListItem : BaseViewModel
    {
        private QuestionItem m_dataItem;
        /// <summary>
        /// Because the property is required, every object initializer must set dataItem or the code
        /// does not compile.
        /// </summary>
        public required QuestionItem dataItem
        {
            get => m_dataItem;
            set
            {
                SetProperty(ref m_dataItem, value);
            }
        }

        private string m_errors;
        public string errors
        {
            get => m_errors;
            set
            {
                SetProperty(ref m_errors, value);
            }
        }

        private bool m_hasRemoveButton;
        public bool hasRemoveButton
        {
            get => m_hasRemoveButton;
            set
            {
                SetProperty(ref m_hasRemoveButton, value);
            }
        }

        private string m_title;
        public string title
        {
            get => m_title;
            set
            {
                SetProperty(ref m_title, value);
            }
        }

        private bool m_highlight;
        public bool highlight
        {
            get => m_highlight;
            set
            {
                SetProperty(ref m_highlight, value);
            }
        }
        public int order;

        private float m_scale = 1f;
        public float scale
        {
            get => m_scale;
            set
            {
                SetProperty(ref m_scale, value);
            }
        }
        public ErrorsPageListItem(BaseContentPage content) : base(content)
        {
            highlight = false;
        }

        /// <summary>
        /// Drops the scale to 0.99 and grows it back by 0.001 every 10 ms, which is about ten steps
        /// or 100 ms. Math.Min stops float rounding from overshooting 1, which lets the loop end,
        /// and the last line pins the value to exactly 1.
        /// </summary>
        public async Task AnimateClick()
        {
            scale = 0.99f;
            while (scale < 1f)
            {
                scale = Math.Min(scale + 0.001f, 1f);
                await Task.Delay(10);
            }
            scale = 1f;
        }
    }
}
