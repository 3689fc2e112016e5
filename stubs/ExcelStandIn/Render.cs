// Stands in for Excel (not rebuilt here): what Excel draws or prints, done the closest way without a screen or printer:
// cells are drawn with System.Drawing (values as shown, fills, fonts, alignment, merged blocks, grid lines) and a
// PDF is written with one page image per sheet. Not Excel's print engine: no page breaks, margins or scaling.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;

namespace ExcelStandIn
{
    internal static class Render
    {
        static Color Bgr(int v) => Color.FromArgb(v & 255, v >> 8 & 255, v >> 16 & 255);

        /// <summary>The block drawn at 96 dpi (at most 4000 pixels a side).</summary>
        public static Bitmap Cells(XSheet s, Rect r)
        {
            const float px = 96f / 72;
            var xs = new List<float> { 0 }; var ys = new List<float> { 0 };
            for (int c = r.C1; c <= r.C2 && xs.Last() < 4000; c++) xs.Add(xs.Last() + (float)(s.HiddenCols.Contains(c) ? 0 : XSheet.ColPoints(s.ColWidth(c)) * px));
            for (int i = r.R1; i <= r.R2 && ys.Last() < 4000; i++) ys.Add(ys.Last() + (float)s.RowHeight(i) * px);
            var bmp = new Bitmap(Math.Max(1, (int)Math.Ceiling(xs.Last())) + 1, Math.Max(1, (int)Math.Ceiling(ys.Last())) + 1);
            using (var g = Graphics.FromImage(bmp))
            using (var grid = new Pen(Color.LightGray))
            {
                g.Clear(Color.White);
                for (int i = 0; i < ys.Count - 1; i++)
                    for (int j = 0; j < xs.Count - 1; j++)
                    {
                        int row = r.R1 + i, col = r.C1 + j;
                        var m = s.MergeAt(row, col);
                        if (m != null && (m.Value.R1 != row || m.Value.C1 != col)) continue;
                        int i2 = m == null ? i : Math.Min(ys.Count - 2, m.Value.R2 - r.R1), j2 = m == null ? j : Math.Min(xs.Count - 2, m.Value.C2 - r.C1);
                        var box = RectangleF.FromLTRB(xs[j], ys[i], xs[j2 + 1], ys[i2 + 1]);
                        if (box.Width <= 0 || box.Height <= 0) continue;
                        var cell = s.Get(row, col);
                        if (cell?.Style.Fill is int f) using (var b = new SolidBrush(Bgr(f))) g.FillRectangle(b, box);
                        g.DrawRectangle(grid, box.X, box.Y, box.Width, box.Height);
                        var text = XBook.Display(cell);
                        if (text.Length == 0) continue;
                        var st = cell.Style;
                        // Every underline style other than none is drawn as one single line here,
                        // unlike Excel, which draws a double underline as two lines.
                        using (var font = new System.Drawing.Font(st.FontName, (float)st.FontSize, (st.Bold ? FontStyle.Bold : 0) | (st.Italic ? FontStyle.Italic : 0) | (st.Strike ? FontStyle.Strikeout : 0) | (st.Underline != -4142 ? FontStyle.Underline : 0)))
                        using (var brush = new SolidBrush(Bgr(st.FontColor)))
                        using (var fmt = new StringFormat { LineAlignment = st.VAlign == -4160 ? StringAlignment.Near : st.VAlign == -4108 ? StringAlignment.Center : StringAlignment.Far })
                        {
                            // Under General alignment only double values go right and everything
                            // else goes left, so booleans and error values are drawn left-aligned
                            // here, unlike Excel, which centres them.
                            fmt.Alignment = st.HAlign == -4108 || st.HAlign == 7 ? StringAlignment.Center : st.HAlign == -4152 || st.HAlign == 1 && cell.Value is double ? StringAlignment.Far : StringAlignment.Near;
                            if (!st.Wrap) fmt.FormatFlags = StringFormatFlags.NoWrap;
                            g.DrawString(text, font, brush, RectangleF.Inflate(box, -2, -1), fmt);
                        }
                    }
            }
            return bmp;
        }

        /// <summary>A PDF with one page per image (embedded as JPEG; 96-dpi pixels become 0.75pt).</summary>
        public static void Pdf(string path, IList<Bitmap> pages)
        {
            var objs = new List<byte[]>();
            byte[] A(string t) => Encoding.ASCII.GetBytes(t);
            int n = pages.Count;
            objs.Add(A("<< /Type /Catalog /Pages 2 0 R >>"));
            objs.Add(A("<< /Type /Pages /Count " + n + " /Kids [" + string.Join(" ", Enumerable.Range(0, n).Select(i => (3 + i * 3) + " 0 R")) + "] >>"));
            foreach (var bmp in pages)
            {
                int id = objs.Count + 1;
                float w = bmp.Width * 0.75f, h = bmp.Height * 0.75f;
                byte[] jpg; using (var ms = new MemoryStream()) { bmp.Save(ms, ImageFormat.Jpeg); jpg = ms.ToArray(); }
                var content = A(FormattableString.Invariant($"q {w} 0 0 {h} 0 0 cm /Im0 Do Q"));
                objs.Add(A(FormattableString.Invariant($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {w} {h}] /Resources << /XObject << /Im0 {id + 2} 0 R >> >> /Contents {id + 1} 0 R >>")));
                objs.Add(A("<< /Length " + content.Length + " >>\nstream\n").Concat(content).Concat(A("\nendstream")).ToArray());
                objs.Add(A($"<< /Type /XObject /Subtype /Image /Width {bmp.Width} /Height {bmp.Height} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length {jpg.Length} >>\nstream\n").Concat(jpg).Concat(A("\nendstream")).ToArray());
            }
            using (var f = new FileStream(path, FileMode.Create))
            {
                void W(byte[] b) => f.Write(b, 0, b.Length);
                W(A("%PDF-1.4\n"));
                var offsets = new List<long>();
                for (int i = 0; i < objs.Count; i++) { offsets.Add(f.Position); W(A((i + 1) + " 0 obj\n")); W(objs[i]); W(A("\nendobj\n")); }
                long xref = f.Position;
                W(A("xref\n0 " + (objs.Count + 1) + "\n0000000000 65535 f \n" + string.Concat(offsets.Select(o => o.ToString("D10") + " 00000 n \n"))));
                W(A("trailer\n<< /Size " + (objs.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n"));
            }
        }
    }
}
