namespace Teacher.module.models
{
    /// <summary>
    /// Price shown to the user; basePrice and discontPrice are preformatted strings, pureBasePrice
    /// is the numeric amount.
    /// </summary>
    public class AppPrice
    {
        public float pureBasePrice;
        public string basePrice;
        public string discontPrice;

        /// <summary>
        /// What the user pays now (the discounted price when there is one) and the price before
        /// the discount; the two differ only during a sale.
        /// </summary>
        public string price => string.IsNullOrEmpty(discontPrice) ? basePrice : discontPrice;
        public string priceBefore => basePrice;
    }
}
