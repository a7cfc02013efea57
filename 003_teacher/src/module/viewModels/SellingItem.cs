/*
 * Bindable offer shown in a popup: name, duration, prices before and after a discount, discount
 * timer and text, button texts and a list of description lines. Each setter assigns and then
 * notifies under the property's lowercase name. A new item has priceLoading and isBuyed both true
 * and showWaitingForPayment false. A bound view sees those states until a caller changes them, for
 * example once a price is known.
 */
using System.Collections.ObjectModel;

namespace Teacher.module.viewModels;

public class SellingItem : BasePopupViewModel
{
    #region Constructors
    public SellingItem(BasePopup content) : base(content) {
        m_showWaitingForPayment = false;        
    }
    #endregion
    
    /// <summary>
    /// True from the start, so a view bound to priceLoading shows the loading state until a caller
    /// sets it false.
    /// </summary>
    private bool m_priceLoading = true;

    /// <summary>
    /// Also true from the start; it stays true until a caller sets it false.
    /// </summary>
    private bool m_isBuyed = true;

    #region Properties
    /// <summary>
    /// Callback for a click on the offer; a plain field, so bindings do not see it change.
    /// </summary>
    public Action onClick;

    string m_name;
    string m_duration;
    bool m_showWaitingForPayment;

    string m_priceBefore;
    string m_priceAfter;

    string m_buyButtonSubtext;

    string m_extraButtonText;

    string m_discontTimer, m_discontString;

    public string name
    {
        get { return m_name; }
        set {
            m_name = value;
            OnPropertyChanged("name");
        }
    }
    public string duration
    {
        get { return m_duration; }
        set { 
            m_duration = value;
            OnPropertyChanged("duration");
        }
    }
    public bool showWaitingForPayment { 
        get { return m_showWaitingForPayment; }
        set
        {
            m_showWaitingForPayment = value;
            OnPropertyChanged("showWaitingForPayment");
        } 
    }
    public string priceBefore { 
        get { return m_priceBefore; }
        set
        {
            m_priceBefore = value;
            OnPropertyChanged("priceBefore");
        } 
    }
    public string priceAfter { 
        get { return m_priceAfter; }
        set {
            m_priceAfter = value;
            OnPropertyChanged("priceAfter");
        }
    }

    public bool priceLoading
    {
        get { return m_priceLoading; }
        set { 
            m_priceLoading = value;
            OnPropertyChanged("priceLoading");
        }
    }

    public string buyButtonSubtext
    {
        get { return m_buyButtonSubtext; }
        set { 
            m_buyButtonSubtext = value; 
            OnPropertyChanged("buyButtonSubtext");
        }
    }

    public string extraButtonText
    {
        get { return m_extraButtonText; }
        set { 
            m_extraButtonText = value;
            OnPropertyChanged("extraButtonText");
        }
    }
    
    public bool isBuyed
    {
        get => m_isBuyed;
        set { m_isBuyed = value; OnPropertyChanged("isBuyed"); }
    }

    public string discontTimer
    {
        get { return m_discontTimer; }
        set
        {
            m_discontTimer = value;
            OnPropertyChanged("discontTimer");
        }
    }

    public string discontString
    {
        get { return m_discontString; }
        set
        {
            m_discontString = value;
            OnPropertyChanged("discontString");
        }
    }

    /// <summary>
    /// Observable, so adding or removing SellingItemDesc entries updates a bound list; the
    /// auto-property setter raises no notification, so replacing the whole collection is not seen
    /// by an existing binding.
    /// </summary>
    public ObservableCollection<SellingItemDesc> descriptionList { get; set; } = new ObservableCollection<SellingItemDesc>();
    #endregion
}
