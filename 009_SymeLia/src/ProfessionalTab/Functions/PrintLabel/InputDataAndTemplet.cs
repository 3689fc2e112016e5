/*
 * Converts label template placeholder formulas to rule objects and back, and holds the settings
 * for a label print run from an Excel data source. Each rule class has a static IsRule that tests
 * its prefix, a static Add… method that parses a formula into properties, and a ToString that
 * writes the same formula form back. Callers must test the specific prefixes before
 * CommonInputOuputRule.IsRule, because every other prefix also starts with "{". DataSource uses
 * Excel Interop to walk a worksheet range and count header names and data rows; the remaining
 * classes carry options between the dialogs and the printing code.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;


namespace SymeLia.ProfessionalTab.Functions.PrintLabel
{
    /// <summary>
    /// 总数
    /// </summary>
    public class TotalDetailsInputputRule : CircleInputputRule
    {
        /// <summary>
        /// Marks a total-number rule, whose formula has the form "{%}{Field}sep{...}" or
        /// "{%}{...}sep{Field}".
        /// </summary>
        private static string prefix = "{%}";
        /// <summary>
        /// Group 1 and group 3 are brace-wrapped tokens with no braces inside; group 2 is the text
        /// between them, taken as the separator. For "{Name}-{...}" the groups are "{Name}", "-"
        /// and "{...}".
        /// </summary>
        private static string s_pattern = @"(\{[^\{\}]+\})([^\{\}]*)(\{[^\{\}]+\})";

        public static bool IsRule(string formula)
        {
            return formula.StartsWith(prefix);
        }

        /// <summary>
        /// 总数是否显示在前。
        /// </summary>
        public bool TotalNumberInFront { get; set; }
        /// <summary>
        /// 分隔符
        /// </summary>
        public string SeparatorString { get; set; }

        /// <summary>
        /// Writes the order back from TotalNumberInFront, so it round-trips with Add: field "Name",
        /// separator "/" and TotalNumberInFront true give "{%}{Name}/{...}".
        /// </summary>
        public override string ToString()
        {
            if (this.TotalNumberInFront)
            {
                return "{%}{" + this.OutputFieldName + "}" + this.SeparatorString + "{...}";
            }

            return "{%}{...}" + this.SeparatorString + "{" + this.OutputFieldName + "}";
        }

        public static TotalDetailsInputputRule Add(string formula)
        {
            TotalDetailsInputputRule totalDetailsInputputRule = new TotalDetailsInputputRule();
            // Assumes IsRule already passed; a formula shorter than the prefix makes Substring
            // throw.
            formula = formula.Substring(prefix.Length);

            // Only the first match is used. With no match the rule comes back with SeparatorString
            // null, TotalNumberInFront false and no field name set here.
            Match m = Regex.Match(formula, s_pattern);
            if (m.Success)
            {
                string textA = m.Groups[1].Value;
                totalDetailsInputputRule.SeparatorString = m.Groups[2].Value;
                string textB = m.Groups[3].Value;
                // The side that holds "{...}" decides the order: "{...}-{Qty}" gives
                // TotalNumberInFront false and field "Qty". If neither side is "{...}", the first
                // token is taken as the field.
                if (textA == "{...}")
                {
                    totalDetailsInputputRule.TotalNumberInFront = false;
                    totalDetailsInputputRule.OutputFieldName = textB.TrimStart('{').TrimEnd('}');
                }
                else
                {
                    totalDetailsInputputRule.TotalNumberInFront = true;
                    totalDetailsInputputRule.OutputFieldName = textA.TrimStart('{').TrimEnd('}');
                }
            }

            return totalDetailsInputputRule;
        }
    }

    public class CommonInputOuputRule
    {
        /// <summary>
        /// A bare "{" matches every formula that starts with a brace, including all the other rule
        /// prefixes.
        /// </summary>
        private static string prefix = "{";

        public string OutputFieldName { get; set; }
        public override string ToString()
        {
            return "{" + OutputFieldName + "}";
        }

        public static CommonInputOuputRule AddCommonInputOuputRule(string formula)
        {
            CommonInputOuputRule inputOuputRule = new CommonInputOuputRule();
            // TrimStart and TrimEnd remove every leading and trailing brace, so "{Name}" becomes
            // "Name", but "{a}{b}" becomes "a}{b".
            formula = formula.TrimStart('{').TrimEnd('}');
            inputOuputRule.OutputFieldName = formula;
            return inputOuputRule;
        }

        public static bool IsRule(string formula)
        {
            return formula.StartsWith(prefix);
        }
    }

    public class BarCodeOutputRule : CommonInputOuputRule
    {
        private static string prefix = "{&}";

        /// <summary>
        /// The barcode symbology, parsed from the second brace pair and written back by name in
        /// ToString.
        /// </summary>
        public ZXing.BarcodeFormat BarcodeFormat { get; set; }

        public static BarCodeOutputRule AddBarCodeRule(string formula)
        {
           
            BarCodeOutputRule barCodeOutputRule = new BarCodeOutputRule();

            // "{&}{Code}{CODE_128}" becomes "{Code}{CODE_128}", then "Code}{CODE_128", and splits
            // on "}{" into the field "Code" and the format "CODE_128". If fewer than two parts
            // remain, strArray[1] throws.
            formula = formula.Substring(prefix.Length);
            formula = formula.TrimStart('{').TrimEnd('}');
            var strArray = formula.Split(new string[] { "}{" }, StringSplitOptions.RemoveEmptyEntries);
            barCodeOutputRule.OutputFieldName = strArray[0];
            barCodeOutputRule.BarcodeFormat = GetBarcodeFormat(strArray[1]);
            return barCodeOutputRule;
        }

        private static ZXing.BarcodeFormat GetBarcodeFormat(string text)
        {
            // Enum.Parse is case-sensitive here and throws ArgumentException for an unknown name.
            // It also accepts a numeric string.
            return (ZXing.BarcodeFormat)Enum.Parse(typeof(ZXing.BarcodeFormat), text);
        }

        public override string ToString()
        {
            return "{&}{" + this.OutputFieldName + "}{" + this.BarcodeFormat.ToString() + "}";
        }

        public static bool IsRule(string formula)
        {
            return formula.StartsWith(prefix);
        }
    }

    public class QrCodeOutputRule : CommonInputOuputRule
    {
        private static string prefix = "{#}";
        /// <summary>
        /// "{##}" does not start with "{#}" because the third character differs, so IsRule and
        /// IsCustomRule never both match.
        /// </summary>
        private static string custom_prefix = "{##}";

        public static bool IsRule(string formula)
        {
            return formula.StartsWith(prefix);
        }

        public static bool IsCustomRule(string formula)
        {
            return formula.StartsWith(custom_prefix);
        }

        /// <summary>
        /// Both lists start empty so the parse methods can add to them and ToString can iterate
        /// them without null checks.
        /// </summary>
        public QrCodeOutputRule()
        {
            PrefixAndFieldNames = new List<PrefixAndFieldName>();
            Fields = new List<string>();
            this.IsQrCustom = false;
        }

        /// <summary>
        /// Text inside braces becomes a field in Fields. Each character outside braces overwrites
        /// IntervalSpace, so only the last one is kept: "{#}{A},{B}" gives Fields ["A","B"] and
        /// IntervalSpace ",". With no outside characters IntervalSpace stays null.
        /// </summary>
        public static QrCodeOutputRule AddQRCodeRule(string formula)
        {
            QrCodeOutputRule qrCodeOutputRule = new QrCodeOutputRule();
            qrCodeOutputRule.IsQrCustom = false;
            formula = formula.Substring(prefix.Length);
            bool inField = false;
            string field = "";
            for (int index = 0; index < formula.Length; index++)
            {
                if (formula[index].Equals('{'))
                {
                    inField = true;
                    continue;
                }
                // A closing brace ends the field and adds it even when it is empty, so "{}" adds
                // "".
                if (formula[index].Equals('}'))
                {
                    inField = false;
                    qrCodeOutputRule.Fields.Add(field);
                    field = "";
                    continue;
                }
                if (inField)
                {
                    field += formula[index].ToString();
                    continue;
                }

                qrCodeOutputRule.IntervalSpace = formula[index].ToString();
            }

            return qrCodeOutputRule;
        }

        /// <summary>
        /// Text before each field is kept as that field's prefix. "{##}No:{A} Qty:{B}pcs" gives the
        /// pairs ("No:","A") and (" Qty:","B"), with SuffixString "pcs".
        /// </summary>
        public static QrCodeOutputRule AddCustomQRCodeRule(string formula)
        {
            QrCodeOutputRule qrCodeOutputRule = new QrCodeOutputRule();
            qrCodeOutputRule.IsQrCustom = true;
            formula = formula.Substring(custom_prefix.Length);

            bool inField = false;
            StringBuilder fieldBuilder = new StringBuilder();
            StringBuilder prefixBuilder = new StringBuilder();
            foreach (char c in formula)
            {
                if (c.Equals('{'))
                {
                    inField = true;
                    // Starting a new field builder on each "{" drops any characters collected
                    // after an earlier unclosed "{".
                    fieldBuilder = new StringBuilder();
                    continue;
                }
                if (c.Equals('}'))
                {
                    inField = false;
                    var rule = new PrefixAndFieldName()
                    {
                        Prefix = prefixBuilder.ToString(),
                        ColumnName = fieldBuilder.ToString()
                    };
                    qrCodeOutputRule.PrefixAndFieldNames.Add(rule);
                    // Both builders are cleared so the next outside text belongs to the next field
                    // only.
                    prefixBuilder = new StringBuilder();
                    fieldBuilder = new StringBuilder();
                    continue;
                }
                if (inField)
                {
                    fieldBuilder.Append( c.ToString());
                    continue;
                }
                prefixBuilder.Append( c.ToString());
            }
            // Text after the last "}" becomes the suffix; otherwise SuffixString stays null.
            if (!string.IsNullOrEmpty(prefixBuilder.ToString()))
            {
                qrCodeOutputRule.SuffixString = prefixBuilder.ToString();
            }
            return qrCodeOutputRule;
        }

        public bool IsQrCustom { get; set; }

        public List<PrefixAndFieldName> PrefixAndFieldNames { get; set; }

        public string SuffixString { get; set; }

        public string IntervalSpace { get; set; }

        public List<string> Fields { get; set; }

        /// <summary>
        /// Rebuilds the formula from whichever form IsQrCustom selects. string.Join treats a null
        /// IntervalSpace as an empty separator, and StringBuilder.Append appends nothing for a null
        /// SuffixString.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.IsQrCustom ? custom_prefix : prefix);

            if (!this.IsQrCustom)
            {
                List<string> fieldNames = new List<string>();
                foreach (var field in Fields)
                {
                    fieldNames.Add("{" + field + "}");
                }
                sb.Append(string.Join(this.IntervalSpace, fieldNames));
            }
            else
            {
                foreach (var rule in this.PrefixAndFieldNames)
                {
                    sb.Append(rule.Prefix + "{" + rule.ColumnName + "}");
                }
                sb.Append(SuffixString);

            }



            return sb.ToString();


        }
    }

    /// <summary>
    /// One piece of a custom QR formula: literal text followed by a column name.
    /// </summary>
    public class PrefixAndFieldName
    {

        public PrefixAndFieldName()
        {
        }


        public string Prefix { get; set; }

        public string ColumnName { get; set; }
    }

    public class PictureOutputRule : CommonInputOuputRule
    {
        private static string prefix = "{@}";

        public static bool IsRule(string formula)
        {
            return formula.StartsWith(prefix);
        }

        public override string ToString()
        {
            return "{@}{" + this.OutputFieldName + "}";
        }

        /// <summary>
        /// "{@}{Photo}" gives OutputFieldName "Photo"; the same brace trimming as the common rule
        /// applies.
        /// </summary>
        public static PictureOutputRule AddPictureOutputRule(string formula)
        {
            PictureOutputRule pictureOutputRule = new PictureOutputRule();

            formula = formula.Substring(prefix.Length);
            formula = formula.TrimStart('{').TrimEnd('}');
            pictureOutputRule.OutputFieldName = formula;
            return pictureOutputRule;

        }
    }

    public class DataSource
    {
        /// <summary>
        /// SourceWorkbook is created here; the Workbook property is left null.
        /// </summary>
        public DataSource()
        {
            this.SourceWorkbook = new DataSourceWorkbook();
        }

        /// <summary>
        /// 表头行
        /// </summary>
        public int HeaderLine { get; set; }

        /// <summary>
        /// 是否忽略隐藏数据行
        /// </summary>
        public bool IgnoringHiddenLine { get; set; }

        public DataSourceWorkbook SourceWorkbook { get; set; }

        public Workbook Workbook { get; set; }

        /// <summary>
        /// Resolves the sheet by name and the range by address in the workbook passed in, not the
        /// Workbook property.
        /// </summary>
        public PrintLabelImpl.DataRegionInfo GetBlockDataInfo(Workbook workbook)
        {
            Range range = workbook.Sheets[this.SourceWorkbook.WorksheetName].Range[this.SourceWorkbook.SelectRangeAddress];
            return this.GetBlockDataInfo(range, this.HeaderLine, this.IgnoringHiddenLine);
        }

        /// <summary>
        /// Checks only the first maxColCount cells in the range's cell order. Range.Formula returns
        /// constants as well as formulas, so any typed value makes the row non-empty.
        /// </summary>
        public bool IsRowEmptry(int maxColCount, Range range)
        {
            int i = 1;
            foreach (Range item in range.Cells)
            {
                if (i++ > maxColCount)
                {
                    break;
                }

                if (!string.IsNullOrEmpty(item.Formula))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// nextColsLine counts the rows that are neither empty nor skipped as hidden, starting at
        /// 1. The row whose count equals headerLine supplies the column names, and every later
        /// counted row adds to RowCount. With headerLine 1, a header and three data rows, one of
        /// them hidden and ignored, RowCount is 2. With headerLine 0, every counted row is data and
        /// no names are read.
        /// </summary>
        private PrintLabelImpl.DataRegionInfo GetBlockDataInfo(Range range, int headerLine, bool ignoringHiddenLines)
        {
            PrintLabelImpl.DataRegionInfo dataRegionInfo = new PrintLabelImpl.DataRegionInfo();
            int nextColsLine = 1;
            // Rows below the used range's last row (its first row plus its row count, less one)
            // are skipped.
            Range region = range.Parent.UsedRange;
			int rows = region.Rows.Count;
			// The used range's column count caps how many cells IsRowEmptry inspects in each row.
			int cols = region.Columns.Count;
            foreach (Range l in range.Rows)
            {
				// A used range that starts at row 2 with 10 rows ends at row 11, so reaching row
				// 12 of the selection ends the loop.
				if (l.Row > region.Row + rows - 1)
				{
					break;
				}

                // Empty rows are skipped before the counter advances, so they never shift which
                // row is the header.
                if (IsRowEmptry(cols, l))
                {
                    continue;
                }
                if (!ignoringHiddenLines || !(bool)l.Hidden)
                {
                    if (headerLine == nextColsLine)
                    {
                        // Every cell in the header row within the range is added, empty ones too
                        // (their Value is null), so the column name positions match the columns.
                        foreach (Range item in l.Cells)
                        {
                            dataRegionInfo.ColumNames.Add(item.Value);
                        }
                    }
                    if (nextColsLine > headerLine)
                    {
                        dataRegionInfo.RowCount++;
                    }
                    nextColsLine++;
                }
            }
            return dataRegionInfo;
        }
    }


    public class DataSourceWorkbook
    {

        public string WorkbookName { get; set; }

        public string WorksheetName { get; set; }

        public string SelectRangeAddress { get; set; }


        public Range SelectRange { get; set; }

        public DataSourceWorkbook()
        {


        }
    }

    public class InputDataAndTemplet
    {
        /// <summary>
        /// The three setting objects are created so callers can fill them at once;
        /// TemplateActiveWindow stays null until it is set.
        /// </summary>
        public InputDataAndTemplet()
        {
            this.DataSource = new DataSource();
            this.TemplateTable = new TemplateTable();
            this.CircleOutput = new CircleOutput();
        }

        public Window TemplateActiveWindow { get; set; }

        public DataSource DataSource { get; set; }

        public TemplateTable TemplateTable { get; set; }

        public CircleOutput CircleOutput { get; set; }
    }

    public class CircleOutput
    {
        public CircleOutput()
        {
            this.CircleItems = new List<CircleItem>();
        }

        public OutputOptionType OutputOptionType { get; set; }

        /// <summary>
        /// 数据源取值区域。
        /// </summary>
        public Range SelectRange { get; set; }

        /// <summary>
        /// 表头名。
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// 循环。
        /// </summary>
        public List<CircleItem> CircleItems { get; set; }

        /// <summary>
        /// Sums Times over all loop items: items with Times 3 and 2 give 5; an empty list gives 0.
        /// </summary>
        public int Count()
        {
            int count = 0;
            foreach (var item in this.CircleItems)
            {
                count += item.Times;
            }
            return count;
        }
    }

    public class CircleItem
    {
        /// <summary>
        /// 标签模板中行号。
        /// </summary>
        public int RowIndex { get; set; }

        /// <summary>
        /// 循环次数
        /// </summary>
        public int Times { get; set; }
    }

    public class TemplateTable
    {
        public string WorksheetName { get; set; }

        public string SelectRangeAddress { get; set; }
    }

    public class TypoPageSet
    {
        /// <summary>
        /// Defaults: four labels a line, sixteen a page, interval values 10 and 11, and
        /// IgnoreFormat on.
        /// </summary>
        public TypoPageSet()
        {
            this.DirectionInterval = 10;
            this.AcrossInterval = 11;
            this.OneLineLabelCount = 4;
            this.PerPageOfLabelCount = 16;
            this.IgnoreFormat = true;
        }

        public bool IgnoreFormat { get; set; }

        /// <summary>
        /// 每行碎标数。
        /// </summary>
        public int OneLineLabelCount { get; set; }

        /// <summary>
        /// 每页碎标数。
        /// </summary>
        public int PerPageOfLabelCount { get; set; }

        /// <summary>
        /// 间隔（纵向）。
        /// </summary>
        public int DirectionInterval { get; set; }

        /// <summary>
        /// 间隔（横向）。
        /// </summary>
        public int AcrossInterval { get; set; }

    }

    /// <summary>
    /// Reports the outcome for one field at one template row, with a success flag and note text.
    /// </summary>
    public class OutputLabelResult
    {
        public string FieldName { get; set; }

        public int RowIndex { get; set; }

        public bool Result { get; set; }

        public string Note { get; set; }
    }
}
