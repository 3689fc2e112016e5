namespace SymeLia.WpfApp.Common.pdfmodel
{
   /// <summary>
   /// PerPage writes one file per N pages; CustmoPage uses caller-chosen page ranges.
   /// </summary>
   public enum SplitPdfType
    {
        PerPage,CustmoPage
    }
}
