/*
 * Holds one question block's state for the plan page as a view model; the progressText and
 * category setters store the value and then call the inherited OnPropertyChanged with that
 * property's name.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;
using Teacher.module.controls;
using Teacher.module.models;
using Teacher.module.viewModels;

namespace Teacher.module.views;

public partial class MyPlanPage : 
    BaseContentPage
{
}

public class MyPlanQuestionBlock : BaseViewModel
{
    /// <summary>
    /// A plain field rather than a property, so changing it calls no OnPropertyChanged.
    /// </summary>
    public float progress = 0;

    public bool finished { get; set; }

    private string m_progressText;
    public string progressText
    {
        get => m_progressText;
        set
        {
            m_progressText = value;
            OnPropertyChanged(nameof(progressText));
        }
    }

    private TypeItem m_category;
    public TypeItem category
    {
        get => m_category;
        set
        {
            m_category = value;
            OnPropertyChanged(nameof(category));
        }
    }

    /// <summary>
    /// Only passes the page to the base constructor, so progressText and category start null.
    /// </summary>
    public MyPlanQuestionBlock(BaseContentPage ct) : base(ct)
    {
    }
}
