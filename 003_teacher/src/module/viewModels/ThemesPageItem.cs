/*
 * Bindable row for one question category on a themes page, holding the category, short and full
 * names, its questions, and progress, error and success texts with a progress colour and finished
 * flag. AnimateBack slides the row in by changing trX.
 */
namespace Teacher.module.viewModels;

public class ThemesPageItem : BaseViewModel
{
    #region Constructors
    /// <summary>
    /// Because themesPage is required, callers must also set it in an object initializer, which
    /// runs after this body and replaces this value; the cast here gives null when content is not a
    /// ThemesPage.
    /// </summary>
    public ThemesPageItem(BaseContentPage content) : base(content) {
        themesPage = content as ThemesPage;
    }
    #endregion

    public required ThemesPage themesPage { get; set; }

    public string name, fullName;

    public QuestionCategory category;

    /// <summary>
    /// Plain list; changes to it raise no notification.
    /// </summary>
    public List<QuestionItem> items = new List<QuestionItem>();

    /// <summary>
    /// After a 1 ms yield, trX jumps to 20 and holds for 300 ms. It then drops by 1 every 10 ms for
    /// twenty steps, about half a second in all, and ends exactly at 0.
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

    #region Properties
    string m_title;
    float m_progressValue;
    /// <summary>
    /// Starts as a single space, so the getter returns non-empty text before the first set.
    /// </summary>
    string m_progress = " ";
    string m_errors;
    string m_success;
    Color m_progressColor;
    bool m_finished;
    float m_trX;
    
    public string title
    {
        get { return m_title; }
        set { SetProperty(ref m_title, value); }
    }
    public string progress
    {
        get { return m_progress; }
        set
        {
            m_progress = value;
            OnPropertyChanged("progress");
        }
    }
    public float progressValue
    {
        get { return m_progressValue; }
        set
        {
            m_progressValue = value;
            OnPropertyChanged("progressValue");
        }
    }
    public string errors
    {
        get { return m_errors; }
        set
        {
            m_errors = value;
            OnPropertyChanged("errors");
        }
    }
    public string success
    {
        get { return m_success; }
        set
        {
            m_success = value;
            OnPropertyChanged("success");
        }
    }
    public Color progressColor
    {
        get { return m_progressColor; }
        set
        {
            m_progressColor = value;
            OnPropertyChanged("progressColor");
        }
    }
    public bool finished
    {
        get { return m_finished; }
        set
        {
            m_finished = value;
            OnPropertyChanged("finished");
        }
    }
    public float trX
    {
        get { return m_trX; }
        set { SetProperty(ref m_trX, value); }
    }
    #endregion
}
