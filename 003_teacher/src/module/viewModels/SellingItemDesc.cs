/*
 * Bindable line of an offer's description: main text, secondary text, a special flag and a
 * FontAttributes value a view can bind to draw the line bold or italic. Every setter raises its
 * notification after assigning, even when the value is unchanged.
 */
namespace Teacher.module.viewModels;

public class SellingItemDesc : BasePopupViewModel
{
    #region Constructors
    public SellingItemDesc(BasePopup content) : base(content) { }
    #endregion

    string m_text;
    bool m_special;
    string m_desc;
    FontAttributes m_attr;

    #region Properties
    public string text
    {
        get { return m_text; }
        set { 
            m_text = value; 
            OnPropertyChanged("text");
        }
    }
    public bool special
    {
        get { return m_special; }
        set { 
            m_special = value; 
            OnPropertyChanged("special");
        }
    }
    public string desc
    {
        get { return m_desc; }
        set { 
            m_desc = value; 
            OnPropertyChanged("desc");
        }
    }
    public FontAttributes attr
    {
        get { return m_attr; }
        set
        {
            m_attr = value;
            OnPropertyChanged("attr");
        }
    }
    #endregion
}
