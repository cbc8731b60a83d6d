/*
 * Text labels for the online payment import and Practice Pay products, kept as public static
 * fields.
 */
namespace Rallato.PaymentImport.Entities
{
    public static class ProductNames
    {
        public static string OnlinePayment = "Import Online Payment";
        public static string PracticePay = "Practice Pay";
    }
}
