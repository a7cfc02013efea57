/*
 * Holds the state of one question card in a carousel: the QuestionItem, display flags, error
 * count, number, color and animation values that the view binds to. Bindable setters go through
 * SetProperty, and setting commentOpened to true also starts the comment fade-in. AnimateComment
 * and DoScale animate by assigning a property repeatedly with Task.Delay between steps. The owning
 * CarouselPage is held by a weak reference.
 */
namespace Teacher.module.viewModels;

using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.views;

using Microsoft.Maui.Graphics;
using System.Threading.Tasks;

public class CarouselItem : BaseViewModel
{
    public List<CarouselItemAnswer> answers { get; set; } = new List<CarouselItemAnswer>();
    public List<int> sortedRightAnswers = new List<int>();

    public bool firstOpenned = true;

    public bool hasMultipleAnswers { get => m_hasMultipleAnswers; set { SetProperty(ref m_hasMultipleAnswers, value); } }
    public bool isFavorite { get => m_isFavorite; set { SetProperty(ref m_isFavorite, value); } }
    public bool hasComment { get => m_hasComment; set { SetProperty(ref m_hasComment, value); } }
    public bool isSpecial { get => m_isSpecial; set { SetProperty(ref m_isSpecial, value); } }
    public bool hasImage { get => m_hasImage; set { SetProperty(ref m_hasImage, value); } }
    public required QuestionItem dataItem { get => m_dataItem; set { SetProperty(ref m_dataItem, value); } }
    public int errors { get => m_errors; set { SetProperty(ref m_errors, value); } }
    public int number { get => m_number; set { SetProperty(ref m_number, value); } }
    public Microsoft.Maui.Graphics.Color color { get => m_color; set { SetProperty(ref m_color, value); } }
    /// <summary>
    /// Opening starts AnimateComment without awaiting it; closing starts nothing here.
    /// </summary>
    public bool commentOpened { get => m_commentOpened; set { SetProperty(ref m_commentOpened, value); if (m_commentOpened) AnimateComment(); } }
    public float scale { get => m_scale; set { SetProperty(ref m_scale, value); } }
    public float commentScale { get => m_commentScale; set { SetProperty(ref m_commentScale, value); } }
    public float commentAlfa { get => m_commentAlfa; set { SetProperty(ref m_commentAlfa, value); } }
    public bool considerAnswersOrder { get => m_considerAnswersOrder; set { SetProperty(ref m_considerAnswersOrder, value); } }

    public MarathonQuestion marathonQuestion;
    public bool confirmed;
    
    /// <summary>
    /// The weak reference keeps this item from holding the page alive; the getter returns null when
    /// the value was never set or the page has been collected.
    /// </summary>
    private WeakReference<CarouselPage> m_weakCarouselPage;
    public CarouselPage carouselPage { get => m_weakCarouselPage != null && m_weakCarouselPage.TryGetTarget(out var r) ? r : null; set { m_weakCarouselPage = value != null ? new WeakReference<CarouselPage>(value) : null; OnPropertyChanged("carouselPage"); } }
    
    
    private bool m_hasMultipleAnswers;

    private bool m_isFavorite;
    private bool m_hasComment;
    private bool m_isSpecial;
    private bool m_hasImage;
    private QuestionItem m_dataItem;
    private int m_errors;
    private int m_number;
    private Microsoft.Maui.Graphics.Color m_color; 
    private bool m_commentOpened;    
    private float m_scale = 1.0f;
    private float m_commentScale = 1.0f;
    private float m_commentAlfa = 1.0f;
    public bool m_considerAnswersOrder;

    private float m_scaleTo = 1.0f;

    /// <summary>
    /// True when errors is positive.
    /// </summary>
    public bool showErrors => errors > 0;

    public string bottomString { get; set; }

    public void HandleHintToggle()
    {
        // AnimateComment runs here whether the hint is opening or closing.
        commentOpened = !commentOpened;
        AnimateComment();
    }

    async Task AnimateComment()
    {
        // Scale rises from 0.9 in 0.01 steps about 10 ms apart while alpha rises by 0.1 per step,
        // so both approach 1 after about ten steps; the final assignments set exact values after
        // float drift.
        commentScale = 0.9f; commentAlfa = 0.0f;
        while (commentScale < 1.0f)
        {
            commentScale += 0.01f; commentAlfa += 0.1f;
            await Task.Delay(10);
        }
        commentScale = 1.0f;
        commentAlfa = 1.0f;
    }

    /// <summary>
    /// The page is stored, and when it is a CarouselPage it also goes into the weak carouselPage
    /// reference.
    /// </summary>
    public CarouselItem(BaseContentPage content) : base(content)
    {
        contentPage = content;
        if (content is CarouselPage c)
            carouselPage = c;
    }

    /// <summary>
    /// DoScale(true) targets 1.2 and DoScale(false) targets 1.0, and nothing happens when scale is
    /// already at the target. Over ten steps about 10 ms apart, p runs from 0 to 0.9 through
    /// CubicOut; from 1.0 to 1.2, step 5 gives p 0.5, eased to 0.875, so the scale is 1.175. The
    /// last line sets the exact target.
    /// </summary>
    public async Task DoScale(bool v)
    {
        m_scaleTo = v ? 1.2f : 1.0f;
        int duration = 100;
        int iter = 10;

        float startScale = scale;

        if (Math.Abs(scale - m_scaleTo) > float.Epsilon)
        {
            for (int i = 0; i < iter; ++i)
            {
                float p = i / (float)iter;

                scale = startScale + (m_scaleTo - startScale) * (float)Easing.CubicOut.Ease(p);
                await Task.Delay(duration / iter);
            }

            scale = m_scaleTo;
        }
    }
}
