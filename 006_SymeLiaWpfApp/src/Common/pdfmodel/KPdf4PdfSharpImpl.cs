/*
 * Splits and merges PDF files with PdfSharp. Every source is opened in Import mode, which lets its
 * pages be copied into new documents. Each output is a fresh document saved under a page_ name in
 * outputDirectory, and these methods do not create that directory. Page names are 1-based, so the
 * first page's file is page_1.pdf.
 */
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
            // Produces one output file per page: a 3-page input gives page_1.pdf, page_2.pdf and
            // page_3.pdf.
            using (PdfDocument inputDocument = PdfReader.Open(inputFilePath, PdfDocumentOpenMode.Import))
            {
                for (int i = 0; i < inputDocument.PageCount; i++)
                {
                    PdfDocument outputDocument = new PdfDocument();
                    outputDocument.AddPage(inputDocument.Pages[i]);
                    string outputFilePath = System.IO.Path.Combine(outputDirectory, $"page_{i + 1}.pdf");
                    outputDocument.Save(outputFilePath);
                }
            }
        }

        // 按页数或自定义页码拆分PDF文件
        // PerPage：value 为每个文件的页数 N，依次每 N 页存为一个文件（page_1-3.pdf、page_4-6.pdf…，一页时为 page_4.pdf）；
        // CustmoPage：value 为逗号分隔的页码或页码范围，如 "1-3,5"，每一项存为一个文件（page_1-3.pdf、page_5.pdf）。
        // 页数或页码无效时抛出 ArgumentException，此前已存的文件保留。
        public static void SplitPDF(string inputFilePath, string outputDirectory, SplitPdfType splitPdfType, string value)
        {
            using (PdfDocument inputDocument = PdfReader.Open(inputFilePath, PdfDocumentOpenMode.Import))
            {
                var ranges = new List<int[]>();
                if (splitPdfType == SplitPdfType.PerPage)
                {
                    int count;
                    if (!int.TryParse(value.Trim(), out count) || count < 1)
                    {
                        throw new System.ArgumentException("每个文件的页数应为正整数：" + value);
                    }
                    // Example: 7 pages and a count of 3 give first = 1, 4, 7, hence ranges [1,3],
                    // [4,6] and [7,7]; Min clips the last range to the page count. An empty or
                    // non-numeric value fails TryParse and throws.
                    for (int first = 1; first <= inputDocument.PageCount; first += count)
                    {
                        ranges.Add(new[] { first, System.Math.Min(first + count - 1, inputDocument.PageCount) });
                    }
                }
                else
                {
                    // Both the ASCII comma and the full-width comma separate items. Empty items
                    // are dropped, so an empty value yields no ranges and no files.
                    foreach (string part in value.Split(new[] { ',', '，' }, System.StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] bounds = part.Split('-');
                        int first, last;
                        // A single number gives one bound, so first and last both read it. "2-"
                        // leaves an empty last bound and "1-2-3" has three bounds, so both throw.
                        // Items keep their given order and may overlap.
                        if (bounds.Length > 2 || !int.TryParse(bounds[0].Trim(), out first)
                            || !int.TryParse(bounds[bounds.Length - 1].Trim(), out last)
                            || first < 1 || last < first || last > inputDocument.PageCount)
                        {
                            throw new System.ArgumentException("页码无效：" + part);
                        }
                        ranges.Add(new[] { first, last });
                    }
                }

                // All ranges are built and checked before the first file is written.
                foreach (int[] range in ranges)
                {
                    PdfDocument outputDocument = new PdfDocument();
                    for (int i = range[0]; i <= range[1]; i++)
                    {
                        // Ranges hold 1-based page numbers, while Pages is 0-based.
                        outputDocument.AddPage(inputDocument.Pages[i - 1]);
                    }
                    string name = range[0] == range[1] ? $"page_{range[0]}.pdf" : $"page_{range[0]}-{range[1]}.pdf";
                    outputDocument.Save(System.IO.Path.Combine(outputDirectory, name));
                }
            }
        }

        // 合并多个PDF文件
        public static void MergePDFs(string outputFilePath, List<string> pdfFiles)
        {
            using (PdfDocument outputDocument = new PdfDocument())
            {
                // Pages are appended in list order. Each source is disposed once its pages are
                // copied, before the next one is opened.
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

                // The merged file is written only after every source has been read, so a source
                // that throws leaves no output file.
                outputDocument.Save(outputFilePath);
            }
        }
    }
}
