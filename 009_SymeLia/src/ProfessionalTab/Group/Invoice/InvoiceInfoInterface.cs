namespace SymeLia.ProfessionalTab.Group.Invoice
{
    public interface InvoiceInfoInterface
    {
        string GetInvoiceFileName();

        /// <summary>
        /// The invoice number (20 digits) is returned as a decimal; other IDs, prices, quantities
        /// and totals as long whole numbers.
        /// </summary>
        decimal GetInvoiceId();
        string GetInvoiceDate();
        string GetPurchaserName();
        long GetPurchaserId();
        string GetSellerName();
        string GetSellerId();

        string GetProjectName();

        long GetUnitPrice();
        long GetQuantity();
        long GetSumMoney();
        long GetPriceTax();

        string GetInvoiceFullContent();
    }
}
