/*
 * Bindable entry of a mode-selector list for marathon creation: title, description and image, each
 * notifying under its own lowercase name when set.
 */
namespace Teacher.module.viewModels;

public class MarathonCreationModeSelectorPageItem : BaseViewModel
{

    #region Constructors
    public MarathonCreationModeSelectorPageItem(BaseContentPage content) : base(content) {  }
    #endregion

    string m_title;
    string m_desc;
    ImageSource m_image;

    /// <summary>
    /// Callback for when the entry is chosen; a plain public field with no change notification, so
    /// bindings do not observe it.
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
