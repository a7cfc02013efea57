/*
 * Wraps a Bookmark model for a page, adding a display name that raises a property change on each
 * set, even when the value is unchanged.
 */
namespace Teacher.module.viewModels;

public class BookmarkItem : BaseViewModel
{
    private string? m_name;
    
    public required Teacher.module.models.Bookmark bookmark;
    
    public string? name
    {
        get
        {
            return m_name;
        }
        set
        {
            m_name = value;
            OnPropertyChanged(nameof(name));
        }
    }

    public BookmarkItem(Teacher.module.views.BaseContentPage p) : base(p)
    {
        
    }
}
