/*
 * Binds one bookmark of a page into a view, exposing pinned, name, scale, opacity and horizontal
 * offset through SetProperty so the view can bind to them. The two async methods drive short
 * animations by changing scale or trX in small steps with delays between them.
 */
namespace Teacher.module.viewModels;

public class BookmarkPageItem : BaseViewModel2
{
    public Teacher.module.models.PageItem? page { get; set; }
    
    public Teacher.module.models.Bookmark? bookmark { get; set; }

    private bool m_pinned;
    public bool pinned
    {
        get
        {
            return m_pinned;
        }
        set
        {
            SetProperty(ref m_pinned, value);
        }
    }

    private string? m_name;
    public string? name
    {
        get
        {
            return m_name;
        }
        set
        {
            SetProperty(ref m_name, value);
        }
    }

    private float m_scale = 1.0f;
    public float scale
    {
        get
        {
            return m_scale;
        }
        set
        {
            SetProperty(ref m_scale, value);
        }
    }
    
    private float m_opacity = 1.0f;
    public float opacity
    {
        get
        {
            return m_opacity;
        }
        set
        {
            SetProperty(ref m_opacity, value);
        }
    }

    private float m_trX = 0.0f;
    public float trX
    {
        get
        {
            return m_trX;
        }
        set
        {
            SetProperty(ref m_trX, value);
        }
    }

    public string getText
    {
        get
        {
            // Shows the bookmark text between guillemets, for example «note».
            return "«" + bookmark.text + "»";
        }
    }

    public async Task AnimateClick()
    {
        // Starts just below full size and grows 0.001 per 10 ms step, so about ten steps and
        // roughly 100 ms; Min keeps the value from passing 1.0.
        scale = 0.99f;
        while (scale < 1.0f)
        {
            scale = System.Math.Min(scale + 0.001f, 1.0f);
            await Task.Delay(10);
        }
        // Sets exactly 1.0 so float rounding cannot leave a slightly smaller scale.
        scale = 1.0f;
    }

    public async Task AnimateBack()
    {
        await Task.Delay(1);
        // Jumps 20 units right, waits 300 ms, then slides back 2 units per 20 ms step, ten steps
        // to reach 0.
        trX = 20f;
        await Task.Delay(300);
        while (trX > 0.0f)
        {
            trX -= 2.0f;
            await Task.Delay(20);
        }
        trX = 0f;
    }

    public BookmarkPageItem(Teacher.module.views.BaseContentView content, 
                            Teacher.module.models.PageItem pg,
                            Teacher.module.models.Bookmark bm) : base(content)
    {
        page = pg;
        bookmark = bm;
    }
}
