using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System.Collections.Generic;

namespace SymeLia.WpfApp.Common.pdfmodel
{
    public class KPdf4PdfSharpImpl
    {
        // 拆分PDF文件
        public static void SplitPDF(string inputFilePath, string outputDirectory)
        {
            // Import mode is required for copying pages into another document.
            using (PdfDocument inputDocument = PdfReader.Open(inputFilePath, PdfDocumentOpenMode.Import))
            {
                // Each page is saved as its own file named page_1.pdf, page_2.pdf and so on in
                // outputDirectory, which must already exist.
                for (int i = 0; i < inputDocument.PageCount; i++)
                {
                    PdfDocument outputDocument = new PdfDocument();
                    outputDocument.AddPage(inputDocument.Pages[i]);
                    string outputFilePath = System.IO.Path.Combine(outputDirectory, $"page_{i + 1}.pdf");
                    outputDocument.Save(outputFilePath);
                }
            }
        }

        // 合并多个PDF文件
        public static void MergePDFs(string outputFilePath, List<string> pdfFiles)
        {
            // Pages are appended in the order of pdfFiles and then page order; an unreadable input
            // throws and nothing is saved.
            using (PdfDocument outputDocument = new PdfDocument())
            {
                foreach (string pdfFile in pdfFiles)
                {
                    using (PdfDocument inputDocument = PdfReader.Open(pdfFile, PdfDocumentOpenMode.Import))
                    {
                        for (int i = 0; i < inputDocument.PageCount; i++)
                        {
                            PdfPage page = inputDocument.Pages[i];
                            outputDocument.AddPage(page);
                        }
                    }
                }

                outputDocument.Save(outputFilePath);
            }
        }
    }
}
