/*
 * Bindable row of a category selector that can act as a group caption or as a category, with a
 * checked state, a BitSet mask, a group name and an optional owner row. The parameterless
 * constructor starts unchecked with a new empty BitSet. The other constructor takes the category
 * name, check state and mask as given. Rows link upward through owner, and hasOwner is read from
 * it on each access.
 */
namespace Teacher.module.viewModels;

public class MarathonCategorySelectorItem : BaseViewModel
{
    #region Constructors
    public MarathonCategorySelectorItem(BaseContentPage c) : base(c) { 
        isChecked = false;
        mask = new BitSet();
    }
    public MarathonCategorySelectorItem(string category, bool check, BitSet msk, BaseContentPage c) : base(c) {
        categoryName = category;
        mask = msk;
        isChecked = check;
    }
    #endregion

    /// <summary>
    /// Parent row; reassigning it raises no notification, so a binding on hasOwner does not refresh
    /// by itself.
    /// </summary>
    public MarathonCategorySelectorItem owner;

    public BitSet mask;

    public string shortCategoryName;

    public string group;

    public bool hasOwner { get { return owner != null; } }

    bool m_isGroupCaption;

    bool m_isCategory;

    bool m_isFirst;

    string m_categoryName;

    string m_extraName;

    bool m_isChecked;

    #region Properties
    /// <summary>
    /// Only this property goes through SetProperty; the other setters below assign and then always
    /// call OnPropertyChanged.
    /// </summary>
    public bool isGroupCaption{
        get { return m_isGroupCaption; }
        set { SetProperty(ref m_isGroupCaption, value);  }
    }

    public bool isCategory
    {
        get { return m_isCategory; }
        set { 
            m_isCategory = value;
            OnPropertyChanged("isCategory");
        }
    }

    public bool isFirst
    {
        get { return m_isFirst; }
        set
        {
            m_isFirst = value;
            OnPropertyChanged("isFirst");
        }
    }

    public string categoryName
    {
        get { return m_categoryName; }
        set { 
            m_categoryName = value; 
            OnPropertyChanged("categoryName"); 
        }
    }

    public string extraName
    {
        get { return m_extraName; }
        set
        {
            m_extraName = value;
            OnPropertyChanged("extraName");
        }
    }

    public bool isChecked
    { 
        get { return m_isChecked; } 
        set { 
            m_isChecked = value;
            OnPropertyChanged("isChecked");
        } 
    }
    #endregion
}
