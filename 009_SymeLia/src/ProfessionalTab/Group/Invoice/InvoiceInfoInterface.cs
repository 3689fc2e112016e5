namespace SymeLia.ProfessionalTab.Group.Invoice
{
    public interface InvoiceInfoInterface
    {
        string GetInvoiceFileName();

        /// <summary>
        /// IDs, prices, quantities and totals are returned as long whole numbers.
        /// </summary>
        long GetInvoiceId();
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
