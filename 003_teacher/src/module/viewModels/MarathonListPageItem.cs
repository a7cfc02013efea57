/*
 * Bindable row for one marathon, holding the Marathon model and display state such as progress,
 * errors, colour, opacity, scale and horizontal offset. The three async animations change scale or
 * trX in small steps with 10 ms delays, so a view bound to those values plays a short effect. They
 * run on the caller's context; two of them running at once write the same property.
 */
using localization;

namespace Teacher.module.viewModels;

public class MarathonListPageItem : BaseViewModel
{
    #region Constructors
    public MarathonListPageItem(BaseContentPage content, Marathon bm) : base(content) { marathon = bm; }
    #endregion

    public Marathon marathon { get; set; }

    #region Animation
    /// <summary>
    /// Starts at 0.99 and adds 0.001 every 10 ms until it reaches 1, about ten steps or 100 ms plus
    /// delay overhead.
    /// </summary>
    public async Task AnimateClick()
    {
        scale = .99f;

        while (scale < 1f)
        {
            scale = Math.Min(scale + .001f, 1f);
            await Task.Delay(10);
        }

        scale = 1f;
    }

    /// <summary>
    /// Rises from 1 to 1.02 in 0.0025 steps (about eight) and falls back the same way, roughly
    /// sixteen 10 ms steps in all.
    /// </summary>
    public async Task AnimateHint()
    {
        scale = 1f;

        while (scale < 1.02f)
        {
            scale = Math.Min(scale + .0025f, 1.02f);
            await Task.Delay(10);
        }

        scale = 1.02f;

        while (scale > 1f)
        {
            scale = Math.Max(scale - .0025f, 1f);
            await Task.Delay(10);
        }

        scale = 1f;
    }
    /// <summary>
    /// Jumps trX to 20, holds it 300 ms, then lowers it by 1 every 10 ms; twenty steps bring it to
    /// 0.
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

        trX = 0;
    }
    #endregion

    private string m_marName;

    private float m_scale = 1f;

    private float m_opacity = 1f;

    private float m_progressValue;

    private float m_trX;

    private string m_progress;

    private string m_errors;

    private Color m_color;

    private bool m_makeNew;

    #region Properties
    public string marName
    {
        get { return m_marName; }
        set { SetProperty(ref m_marName, value); }
    }

    public float progressValue
    {
        get { return m_progressValue; }
        set { SetProperty(ref m_progressValue, value); }
    }

    public float scale
    {
        get { return m_scale; }
        set { SetProperty(ref m_scale, value); }
    }

    public float opacity
    {
        get { return m_opacity; }
        set { SetProperty(ref m_opacity, value); }
    }

    public float trX
    {
        get { return m_trX; }
        set { SetProperty(ref m_trX, value); }
    }

    public string progress
    {
        get { return m_progress; }
        set { SetProperty(ref m_progress, value); }
    }

    public string errors
    {
        get { return m_errors; }
        set { SetProperty(ref m_errors, value); }
    }

    public Color color
    {
        get { return m_color; }
        set { SetProperty(ref m_color, value); }
    }

    public bool makeNew
    {
        get { return m_makeNew; }
        set { SetProperty(ref m_makeNew, value); }
    }

    /// <summary>
    /// Treats dateCreated as DateTime ticks and formats it with the current culture's month names;
    /// read-only, never notifies, and throws if marathon is null.
    /// </summary>
    public string name
    {
        get { return Locales.marathon_date_created_prefix + " " + new DateTime(marathon.dateCreated).ToString("d MMMM yyyy"); }
    }
    #endregion
}
