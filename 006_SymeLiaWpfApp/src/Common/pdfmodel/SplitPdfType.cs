namespace SymeLia.WpfApp.Common.pdfmodel
{
   /// <summary>
   /// PerPage writes one file per page; CustmoPage uses caller-chosen page ranges.
   /// </summary>
   public enum SplitPdfType
    {
        PerPage,CustmoPage
    }
}
