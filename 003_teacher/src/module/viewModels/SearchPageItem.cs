/*
 * Bindable search result wrapping one QuestionItem and an error text; order is an integer position
 * stored as a plain field, with no change notification.
 */
namespace Teacher.module.viewModels;

public class SearchPageItem : BaseViewModel
{
    #region Constructors
    public SearchPageItem(BaseContentPage content) : base(content) { }
    #endregion

    public int order;

    private QuestionItem m_dataItem;

    #region Properties
    public QuestionItem dataItem
    {
        get { return m_dataItem; }
        set { SetProperty(ref m_dataItem, value); }
    }

    string m_errors;

    public string errors
    {
        get { return m_errors; }
        set { SetProperty(ref m_errors, value); }
    }
    #endregion
}
