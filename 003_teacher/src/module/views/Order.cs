/*
 * Holds one order with its email, promo code, prices and status, and Save writes the whole object
 * to Prefs under "order". The saved values are the private m_ fields, marked [JsonProperty], while
 * their public wrappers are [JsonIgnore], so the JSON uses the m_ names. Email, promo and the two
 * prices each raise a change named "order" rather than their own names; only status raises its own
 * name.
 */
using Newtonsoft.Json;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;

namespace Teacher.module.views;

/// <summary>
/// A site order of the full version, kept in Prefs under "order" (AndroidFastBuy).
/// </summary>
public class Order : BaseViewModel
{
    /// <summary>
    /// Public fields with no attribute; Newtonsoft writes public fields by default, so these are
    /// saved too.
    /// </summary>
    public int id = -1;
    public string session;
    public long dateSaved;

    [JsonProperty]
    string m_email;

    [JsonProperty]
    string m_promo;

    [JsonProperty]
    string m_initialPrice;

    [JsonProperty]
    string m_price;

    [JsonProperty]
    OrderStatus m_status = OrderStatus.Initial;

    [JsonIgnore]
    public string email { get { return m_email; } set { m_email = value; OnPropertyChanged("order"); } }

    [JsonIgnore]
    public string promo { get { return m_promo; } set { m_promo = value; OnPropertyChanged("order"); } }

    [JsonIgnore]
    public string initialPrice { get { return m_initialPrice; } set { m_initialPrice = value; OnPropertyChanged("order"); } }

    [JsonIgnore]
    public string price { get { return m_price; } set { m_price = value; OnPropertyChanged("order"); } }

    [JsonIgnore]
    public OrderStatus status { get { return m_status; } set { m_status = value; OnPropertyChanged("status"); } }

    public Order(BaseContentPage content = null)
        : base(content)
    {
        // Local time in ticks, taken when the object is built.
        dateSaved = DateTime.Now.Ticks;
    }

    public void Save()
    {
        Prefs.Save(this, "order");
    }
}
