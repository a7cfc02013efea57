/*
 * Nests two plain field-only data holders in the popup: a public order result carrying success and
 * error text, and a private order response carrying a token.
 */
namespace Teacher.module.views;

public partial class AndroidFastBuy : BasePopup
{
    public class OrderDetails
    {
        public int id;
        public string session;
        public string initialPrice;
        public string price;
        public bool success;
        public string errorMsg;
    }


    private class OrderResponse
    {
        public int id;
        public string price;
        public string initialPrice;
        public string token;
    }
}
