namespace teacher.module.Models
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
    }
}
