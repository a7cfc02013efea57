/*
 * Bindable row for a block of questions: it keeps the questions in itemsPack, category title,
 * filter and mask, an iterator value, and progress, error and success texts with a progress
 * colour. The constructor stores the page only when it is a QuestionBlocksPage; otherwise
 * blockPage stays null. AnimateBack slides the row in by changing trX.
 */
namespace Teacher.module.viewModels;

public class QuestionBlocksListItem : BaseViewModel
{
    #region Constructors
    public QuestionBlocksListItem(BaseContentPage content) : base(content) {
        m_blockPage = content as QuestionBlocksPage;
    }
    #endregion

    /// <summary>
    /// Plain list, not observable; adding or removing questions does not notify bound views.
    /// </summary>
    public List<QuestionItem> itemsPack = new List<QuestionItem>();

    QuestionBlocksPage m_blockPage;

    public string titleCategory, filterCategory;

    public int iterator;

    public BitSet mask;

    #region Animation
    /// <summary>
    /// Sets trX to 20, waits 300 ms, then lowers it by 1 every 10 ms; whole steps from 20 end
    /// exactly at 0, so the loop leaves trX at 0 without a final assignment.
    /// </summary>
    public async Task AnimateBack()
    {
        await Task.Delay(1);

        trX = 20;

        await Task.Delay(300);

        while (trX > 0)
        {
            trX -= 1;
            await Task.Delay(10);
        }
    }
    #endregion

    #region Properties
    public QuestionBlocksPage blockPage
    {
        get { return m_blockPage; }
        set { 
            m_blockPage = value;
            OnPropertyChanged("blockPage");
        }
    }

    private float m_trX;

    public float trX
    {
        get { return m_trX; }
        set { SetProperty(ref m_trX, value); }
    }

    Color m_progressColor;

    public Color progressColor
    {
        get { return m_progressColor; }
        set { SetProperty(ref m_progressColor, value); }
    }

    /// <summary>
    /// Initialised to a single space, so the getter returns non-empty text before the first set.
    /// </summary>
    string m_progress = " ";
    public string progress
    {
        get { return m_progress; }
        set { SetProperty(ref m_progress, value); }
    }

    float m_progressValue;
    public float progressValue
    {
        get { return m_progressValue; }
        set { 
            m_progressValue = value;
            OnPropertyChanged("progressValue");
        }
    }

    string m_errors;
    public string errors
    {
        get { return m_errors; }
        set { 
            m_errors = value;
            OnPropertyChanged("errors");
        }
    }

    string m_success;
    public string success
    {
        get { return m_success; }
        set { 
            m_success = value;
            OnPropertyChanged("success");
        }
    }

    /// <summary>
    /// Private auto-property backing finished; the public setter assigns it and always raises the
    /// notification.
    /// </summary>
    bool m_finished { get; set; }

    public bool finished
    {
        get { return m_finished; }
        set { 
            m_finished = value;
            OnPropertyChanged("finished");
        }
    }

    string m_desc;

    public string desc
    {
        get { return m_desc; }
        set { SetProperty(ref m_desc, value); }
    }

    string m_category;

    public string category
    {
        get { return m_category; }
        set { SetProperty(ref m_category, value); }
    }
    #endregion
}
