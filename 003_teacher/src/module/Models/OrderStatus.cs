namespace teacher.module.Models
{
    public enum OrderStatus
    {
        Initial,
        OrderCreated,
        SentToPay,
        Paid
    }
}
