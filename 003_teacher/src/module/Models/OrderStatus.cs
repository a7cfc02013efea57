/*
 * Lists the order states: initial, created, sent to payment, and paid.
 */
namespace Teacher.module.models
{
    public enum OrderStatus
    {
        Initial,
        OrderCreated,
        SentToPay,
        Paid
    }
}
