/*
 * Builds a lookup of sample payloads keyed by ZXing barcode format, fills it once in the static
 * constructor, and offers a helper that returns content unchanged.
 */
using System.Collections.Generic;
using ZXing;

namespace SymeLia.HomePageTab.Group.ExcelTaskPane
{
    public class BarData
    {
        /// <summary>
        /// Any caller can read or change this shared table; reading a format not added below with
        /// the indexer throws KeyNotFoundException, so TryGetValue suits formats that may be
        /// absent.
        /// </summary>
        public static Dictionary<BarcodeFormat, string> DemoData = new Dictionary<BarcodeFormat, string>();

        /// <summary>
        /// Runs once, before the first access to BarData, so DemoData is filled before any read;
        /// Add throws on a repeated key, so each format is added only once.
        /// </summary>
        static BarData()
        {
            DemoData.Add(BarcodeFormat.AZTEC, "club.sample.example");
            DemoData.Add(BarcodeFormat.CODABAR, "A1234A");
            DemoData.Add(BarcodeFormat.CODE_39, "DEMOTEXT"); // 只允许ALPHA，大写
            DemoData.Add(BarcodeFormat.CODE_93, "DEMOTEXT"); // 只允许ALPHA，大写
            DemoData.Add(BarcodeFormat.CODE_128, "DEMOTEXT-128");

            DemoData.Add(BarcodeFormat.DATA_MATRIX, "club.sample.example");

            // EAN_8 前7位+校验位
            DemoData.Add(BarcodeFormat.EAN_8, "69012341");

            // EAN_13 前12位+校验位
            DemoData.Add(BarcodeFormat.EAN_13, "6901234567892");

            // ITF
            DemoData.Add(BarcodeFormat.ITF, "1061419993");

            DemoData.Add(BarcodeFormat.MAXICODE, "123456");

            DemoData.Add(BarcodeFormat.PDF_417, "club.sample.example");

            // 二维码支持中文
            DemoData.Add(BarcodeFormat.QR_CODE, "club.sample.example");

            DemoData.Add(BarcodeFormat.RSS_14, "club.sample.example");
            DemoData.Add(BarcodeFormat.RSS_EXPANDED, "club.sample.example");

            DemoData.Add(BarcodeFormat.UPC_A, "123456789012");
            DemoData.Add(BarcodeFormat.UPC_E, "01234531");
            DemoData.Add(BarcodeFormat.All_1D, "12345678");
            DemoData.Add(BarcodeFormat.UPC_EAN_EXTENSION, "12345678");
            DemoData.Add(BarcodeFormat.MSI, "12345678");
            DemoData.Add(BarcodeFormat.PLESSEY, "12345678");
            DemoData.Add(BarcodeFormat.IMB, "12345678");
            DemoData.Add(BarcodeFormat.PHARMA_CODE, "12345678");
        }

        /// <summary>
        /// Returns content as given for every input; the format argument is never read.
        /// </summary>
        public static string ErrorCodeRepair(string content, BarcodeFormat format)
        {
            return content;
        }
    }
}
