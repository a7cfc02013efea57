/*
 * Holds one row of a category filter list: title, description, checked state, a BitSet mask, and
 * flags for the first row and group captions. title, desc and isChecked raise a change
 * notification on every set, while isFirst and isGroupCaption go through SetProperty.
 */
namespace Teacher.module.viewModels;

using Teacher.module.models;
using Teacher.module.views;

public class CategoryFilterPageItem : BaseViewModel
{
    /// <summary>
    /// Starts as an empty BitSet; the second constructor replaces it with its argument.
    /// </summary>
    public BitSet mask = new BitSet();

    private bool m_isChecked;
    public bool isChecked { get => m_isChecked; set { m_isChecked = value; OnPropertyChanged("isChecked"); } }

    private string m_title;
    public string title { get => m_title; set { m_title = value; OnPropertyChanged("title"); } }
    
    private string m_desc;
    public string desc { get => m_desc; set { m_desc = value; OnPropertyChanged("desc"); } }

    private bool m_isFirst;
    public bool isFirst
    {
        get => m_isFirst;
        set
        {
            SetProperty(ref m_isFirst, value);
        }
    }
    
    private bool m_isGroupCaption;
    public bool isGroupCaption
    {
        get => m_isGroupCaption;
        set
        {
            SetProperty(ref m_isGroupCaption, value);
        }
    }

    /// <summary>
    /// Leaves desc null and mask empty.
    /// </summary>
    public CategoryFilterPageItem(BaseContentPage c) : base(c)
    {
        title = string.Empty;
        isChecked = false;
    }

    public CategoryFilterPageItem(string title, string description, bool isChecked, BitSet mask, BaseContentPage c) : base(c)
    {
        desc = description; 
        this.title = title; 
        this.mask = mask; 
        this.isChecked = isChecked; 
    }
}
