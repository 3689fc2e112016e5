/*
 * Reads barcode or QR text from pictures placed on an Excel worksheet, or from image files on
 * disk, and writes each result into the output range. Invoke stores the progress callbacks and
 * code type in fields that every later step reads, then takes one of two paths. The sheet path
 * groups pictures by their top-left cell and walks the input range. Each matching picture is
 * copied to the clipboard as a bitmap, rebuilt as a System.Drawing bitmap and handed to ZXing. The
 * file path loads each existing file straight from disk. Decode errors are logged and give null;
 * the sheet path skips a null result, while the file path writes it into the cell.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using SymeLia.Common;
using ZXing;

namespace SymeLia.WpfApp.Common.Bardecode
{
    public class DecodeQRImpl
    {
        /// <summary>
        /// Constant true in the shown code. Together with CodeType.Bar_QR_Code it turns on resizing
        /// a picture before it is copied and restoring its size afterwards.
        /// </summary>
        private bool resetSize = true;

        #region 需被调用的代码（供Invoke调用）

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Progress callbacks supplied by Invoke. The max is set once per run, and the update
        /// callback is called once per identify attempt.
        /// </summary>
        private kProgressBar.InvokeSetProgressBarMaxValue m_InvokeSetProgressBarMaxValue;
        private kProgressBar.InvokeUpdateProgressBar m_InvokeUpdateProgressBar;
        /// <summary>
        /// Picks the reader: QRCode goes to IdentifyQRCode and any other value goes to
        /// IdentifyBarCode. Bar_QR_Code also turns on picture resizing in Decode(Shape).
        /// </summary>
        private CodeType m_codeType;

        /// <summary>
        /// The fields must be assigned before either path runs, because Decode and the Identify
        /// methods read them. With isUseFilesList, inputRange is ignored and filesName drives the
        /// run; otherwise filesName is ignored.
        /// </summary>
        public void Invoke(Microsoft.Office.Interop.Excel.Range inputRange, List<string> filesName, bool isUseFilesList,
            Microsoft.Office.Interop.Excel.Range ouputRange, CodeType codeType,
            kProgressBar.InvokeSetProgressBarMaxValue invokeSetProgressBarMaxValue,
            kProgressBar.InvokeUpdateProgressBar invokeUpdateProgressBar)
        {
            m_InvokeSetProgressBarMaxValue = invokeSetProgressBarMaxValue;
            m_InvokeUpdateProgressBar = invokeUpdateProgressBar;
            m_codeType = codeType;

            if (isUseFilesList)
            {
                DoDecodeFileList(filesName, ouputRange);
            }
            else
            {
                DoDecodeRange(inputRange, ouputRange);
            }
        }

        private void DoDecodeRange(Microsoft.Office.Interop.Excel.Range inputRange, Microsoft.Office.Interop.Excel.Range outputRange)
        {
            //获取所在的工作表
            Microsoft.Office.Interop.Excel.Worksheet sheet = inputRange.Parent as Microsoft.Office.Interop.Excel.Worksheet;
            // A range whose Parent is not a worksheet ends the run silently, before any progress
            // max is set.
            if (sheet == null)
                return;

            //获取所有图片 并生成坐标Dict
            Dictionary<string, List<Microsoft.Office.Interop.Excel.Shape>> myShapeDict = new Dictionary<string, List<Microsoft.Office.Interop.Excel.Shape>>();
            // Only pictures are indexed. Each key is the A1 address of the cell under the
            // picture's top-left corner, such as "$B$3", so it matches the address of the input
            // cell in the loop below. Several pictures over one cell share a list.
            foreach (Microsoft.Office.Interop.Excel.Shape item in sheet.Shapes)
            {
                if (item.Type == Microsoft.Office.Core.MsoShapeType.msoPicture)
                {
                    if (myShapeDict.ContainsKey(item.TopLeftCell.Address[Type.Missing, Type.Missing,
                        Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing]))
                    {
                        myShapeDict[item.TopLeftCell.Address[Type.Missing, Type.Missing,
                         Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing]].Add(item);
                    }
                    else
                    {
                        myShapeDict.Add(item.TopLeftCell.Address[Type.Missing, Type.Missing,
                         Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing], new List<Microsoft.Office.Interop.Excel.Shape>() { item });
                    }
                }
            }

            int counter = 0;
            bool isFindSome = false;

            //若单元格包含图片，则识别
            Microsoft.Office.Interop.Excel.Range actualRange = GetShapeUsedRange(inputRange, myShapeDict);
            // Null means the selection spans every row or every column of the sheet. Both
            // addresses are logged and the user is asked to narrow the range.
            if (actualRange == null)
            {
                log.Error(inputRange.Parent.UsedRange.Address);
                log.Error(inputRange.Address[Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing]);
                MessageBoxExt.Show("不能选择整行或整列的区域，请缩小范围后重试！", (System.Windows.Forms.IWin32Window)null);
                return;
            }
            int actRangeCellCount = actualRange.Cells.Count;

            // The max counts cells, but progress advances once per identify attempt. The bar
            // therefore reaches its max only when the attempts equal the cells.
            m_InvokeSetProgressBarMaxValue((uint)actRangeCellCount);

            foreach (Microsoft.Office.Interop.Excel.Range item in actualRange)
            {
                // counter is the 1-based position of the cell within actualRange and doubles as
                // the output index. A picture over the third input cell writes to the third cell
                // of outputRange.
                counter++;
                if (myShapeDict.ContainsKey(item.Address[Type.Missing, Type.Missing,
                    Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing]))
                {
                    isFindSome = true;
                    if (counter > actRangeCellCount)
                    {
                        break;
                    }
                    // Every picture over the cell is decoded. Each non-empty result is written to
                    // the same output cell, so the last one wins.
                    foreach (Microsoft.Office.Interop.Excel.Shape shape in myShapeDict[item.Address[Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing]])
                    {
                        string val = Decode(shape);
                        if (!string.IsNullOrEmpty(val))
                        {
                            outputRange.Cells[counter, Type.Missing].Value2 = val;
                        }
                    }
                }
            }

            // Shown only when no cell in the range had a picture anchored to it.
            if (!isFindSome)
            {
                MessageBoxExt.Show("未找到一个满足条件的图片，请扩大范围后重试！", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, (System.Windows.Forms.IWin32Window)null);
            }
        }

        private Microsoft.Office.Interop.Excel.Range GetShapeUsedRange(Microsoft.Office.Interop.Excel.Range inputRange,
            Dictionary<string, List<Microsoft.Office.Interop.Excel.Shape>> myShapeDict)
        {
            // Comparing against the parent sheet's row and column counts detects a whole-column or
            // whole-row selection, which the caller rejects. Any other range is returned
            // unchanged.
            if (inputRange.Rows.Count == inputRange.Parent.Rows.Count)
            {
                return null;
            }
            else if (inputRange.Columns.Count == inputRange.Parent.Columns.Count)
            {
                return null;
            }

            return inputRange;
        }

        private void DoDecodeFileList(List<string> filesName, Microsoft.Office.Interop.Excel.Range outputRange)
        {
            int counter = 0;
            // Output stops once the file counter passes the number of cells in the output range.
            int actualSaveCellCount = outputRange.Cells.Count;

            m_InvokeSetProgressBarMaxValue((uint)filesName.Count);

            foreach (string item in filesName)
            {
                // counter rises for every name, including missing files, so a missing file leaves
                // a gap. With files a, missing b, c, the results go to output cells 1 and 3.
                // Missing files also add no progress step.
                counter++;
                if (File.Exists(item))
                {
                    if (counter > actualSaveCellCount)
                    {
                        break;
                    }
                    // The result is written even when it is null, which clears that output cell.
                    outputRange.Cells[counter, Type.Missing].Value = Decode(item);
                }
            }
        }

        private string Decode(Microsoft.Office.Interop.Excel.Shape shape)
        {
            float height = 0;
            float width = 0;
            // The original size is saved only when resizing will happen. The finally block
            // restores it, so the picture on the sheet keeps its size even when decoding throws.
            if (resetSize && m_codeType == CodeType.Bar_QR_Code)
            {
                height = shape.Height;
                width = shape.Width;
            }

            try
            {
                //放大图片，以让识别率更高
                if (resetSize && m_codeType == CodeType.Bar_QR_Code)
                {
                    // A factor of 1 relative to the original picture size (msoTrue) undoes any
                    // resizing done on the sheet. 0 anchors the top-left corner.
                    shape.ScaleHeight(1, Microsoft.Office.Core.MsoTriState.msoTrue, 0);
                    shape.ScaleWidth(1, Microsoft.Office.Core.MsoTriState.msoTrue, 0);
                }

                // The picture travels through the clipboard as a screen-appearance bitmap. This
                // replaces the user's clipboard contents, and finally clears them.
                shape.CopyPicture(Microsoft.Office.Interop.Excel.XlPictureAppearance.xlScreen,
                    Microsoft.Office.Interop.Excel.XlCopyPictureFormat.xlBitmap);
                if (System.Windows.Clipboard.GetDataObject() != null)
                {
                    //set dataobj to a dataform of the clipboard.
                    System.Windows.IDataObject data = System.Windows.Clipboard.GetDataObject();

                    //determine whether a bitmap is present on the clipboard. the clipboard manager can convert bitmaps to any supported image format and vice versa.
                    if (data.GetDataPresent(System.Windows.DataFormats.Bitmap))
                    {
                        System.Windows.Interop.InteropBitmap bitmap = (System.Windows.Interop.InteropBitmap)data.GetData(System.Windows.DataFormats.Bitmap, true);
                        //create bitmapimage that we will return
                        System.Windows.Media.Imaging.BitmapImage myBitmapImage = new System.Windows.Media.Imaging.BitmapImage();

                        myBitmapImage.BeginInit();

                        // The clipboard bitmap is re-encoded as BMP into memory so that
                        // System.Drawing.Bitmap can read it from a stream.
                        using (var ms = new MemoryStream())
                        {
                            System.Windows.Media.Imaging.BitmapEncoder encoder = new System.Windows.Media.Imaging.BmpBitmapEncoder();
                            // BitmapFrame对象用来编码
                            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmap));
                            encoder.Save(ms);
                            // Rewind, so the loader reads the BMP from its first byte rather than
                            // from the end where Save left the position.
                            ms.Seek(0, SeekOrigin.Begin);

                            //set the source of myBitmapImage to the ms stream
                            myBitmapImage.StreamSource = ms;
                            myBitmapImage.EndInit();

                            // The Bitmap is built and decoded inside the using block, before the
                            // memory stream is disposed.
                            using (var img = new Bitmap(myBitmapImage.StreamSource))
                            {
                                if (m_codeType == CodeType.QRCode)
                                {
                                    return IdentifyQRCode(img);
                                }
                                else
                                {
                                    return IdentifyBarCode(img);
                                }
                            }
                        }
                    }
                }
                else
                {
                    log.Error("无法打开剪贴板");
                }

                // Reached when no bitmap format is on the clipboard, or when the clipboard could
                // not be read.
                return null;
            }
            catch (Exception ex)
            {
                //写错误日志
                log.Error(ex);
                return null;
            }
            finally
            {
                //还原图片
                if (resetSize && m_codeType == CodeType.Bar_QR_Code)
                {
                    // Runs after every attempt, success or failure, when resizing was done.
                    shape.Height = height;
                    shape.Width = width;
                }

                //清除剪切板，否则内存会一直占着
                System.Windows.Clipboard.Clear();
            }
        }

        private string Decode(string file)
        {
            // FromFile throws for unreadable or non-image files; the exception is logged and null
            // is returned.
            try
            {
                // Disposing the Bitmap after decoding releases the lock that Image.FromFile holds
                // on the file.
                using (var img = (Bitmap)System.Drawing.Image.FromFile(file))
                {
                    if (m_codeType == CodeType.QRCode)
                    {
                        return IdentifyQRCode(img);
                    }
                    else
                    {
                        return IdentifyBarCode(img);
                    }
                }
            }
            catch (Exception ex)
            {
                //写错误日志
                log.Error(ex);
                return null;
            }
        }

        public string IdentifyQRCode(Bitmap bitmap)
        {
            // Each call advances progress by one step, whether or not a code is found.
            m_InvokeUpdateProgressBar();

            string text = null;
            ZXing.BarcodeReader reader = new ZXing.BarcodeReader();
            // This UTF-8 character set hint is the only difference from IdentifyBarCode. The
            // result is null when ZXing finds nothing.
            reader.Options.CharacterSet = "UTF-8";
            var result = reader.Decode(bitmap);
            if (result != null)
            {
                text = result.Text;
            }
            return text;
        }

        public string IdentifyBarCode(Bitmap bitmap)
        {
            // Advances progress once per call. The result is null when no code is decoded.
            m_InvokeUpdateProgressBar();

            var reader = new ZXing.BarcodeReader();
            //对图像进行解码
            var res = reader.Decode(bitmap);

            if (res == null)
            {
                return null;
            }

            //返回识别出来的条码的文字内容
            return res.Text;
        }
        #endregion
    }
}
