/*
 * Bindable entry of a mode-selector list. Each setter raises a change notification under the
 * property's own lowercase name, so bindings must use these exact names.
 */
namespace Teacher.module.viewModels;

public class LearnModeSelectorPageItem : BaseViewModel
{
    #region Constructors
    public LearnModeSelectorPageItem(BaseContentPage content) : base(content) { }
    #endregion

    string m_title;
    string m_desc;
    ImageSource m_image;

    /// <summary>
    /// Callback run when the entry is picked; it is a public field and raises no change
    /// notification.
    /// </summary>
    public Action action;

    #region Properties
    public string title
    {
        get { return m_title; }
        set
        {
            m_title = value;
            OnPropertyChanged("title");
        }
    }
    public string desc
    {
        get { return m_desc; }
        set
        {
            m_desc = value;
            OnPropertyChanged("desc");
        }
    }
    public ImageSource image
    {
        get { return m_image; }
        set
        {
            m_image = value;
            OnPropertyChanged("image");
        }
    }
    #endregion
}
