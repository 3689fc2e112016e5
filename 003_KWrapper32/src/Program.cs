/*
 * Reads an operation flag from the first command-line argument and passes the following arguments
 * to a static helper for that operation. Any exception, including one from missing or malformed
 * arguments, is caught and printed rather than ending the process with an error.
 */
using SymeLia.Common.KIO;
using SymeLia.WpfApp.Common.pdfmodel;
using System;

namespace KWrapper32
{
    class Program
    {
        static void Main(string[] args)
        {
            /**
             * 
             * KWrapper32 --delete_customStyle "*.docx,*.xlsx,dir"
             * 
             */
            try
            {
                if (args.Length > 0)
                {
                    if (args[0] == "--delete_customStyle")
                    {
                        // With no second argument, args[1] throws IndexOutOfRangeException, which
                        // the outer catch prints.
                        DeleteCustmoStyle(args[1]);
                    }
                    if (args[0] == "--pdf2image")
                    {
                        string filePath = args[1];
                        string output_format = args[2];
                        // Non-numeric text makes Convert.ToInt32 throw FormatException before any
                        // conversion starts.
                        int format_quality = Convert.ToInt32(args[3]);
                        KPdf4PdfiumViewerImpl.ConvertPdfToImages(filePath, output_format, format_quality);
                    }
                }
                else
                {
                    Console.WriteLine("args fail");
                }
                
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        private static void DeleteCustmoStyle(string path)
        {
            KOOXML4ClearCustomStyles.RemoveCustomStyles(path);
        }
    }
}
