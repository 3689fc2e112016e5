/*
 * Adds worksheets in bulk to the active Excel workbook: a counted run of numbered sheets built
 * from a prefix and suffix, and one sheet for each non-empty cell of a name range. Invoke stores
 * the settings in a field and collects existing sheet names in a case-insensitive dictionary. It
 * then runs the numbered pass before the range pass. Both passes share the dictionary and reserve
 * each chosen name so later names skip it. Each sheet is created through AddSheet, and its name
 * can then be written into a cell.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using SymeLia.Common;
using SymeLia.Common.Units;using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json;
using Constants = Microsoft.VisualBasic.Constants;
using log4net;
using System.Reflection;

namespace SymeLia.WpfApp.Common.BatCreateSheet
{
    public class BatCreateSheetImpl
    {
        /// <summary>
        /// Set by Invoke and read by AddSheet and FillSheetName2Cell, so those helpers only work
        /// after Invoke has stored the settings.
        /// </summary>
        private BatCreateSheetInfo m_batCreateSheetInfo;

        private static readonly ILog s_log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public void Invoke(BatCreateSheetInfo batCreateSheetInfo)
        {
            m_batCreateSheetInfo = batCreateSheetInfo;
            // Case-insensitive because Excel treats sheet names that differ only in case as the
            // same name.
            var dictSheets = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

         
            foreach (dynamic oSht in Connect.ActiveWorkBook.Worksheets)
            {
                dictSheets.Add(oSht.Name, true);
            }

            // Numbered sheets are created first, so names taken from the range are made unique
            // against them as well.
            if (batCreateSheetInfo.NewBlankCount > 0)
            {
                this.AddSheet4Blank(batCreateSheetInfo, dictSheets);
            }
            
            if (batCreateSheetInfo.NameRegion != null)
            {
                    this.AddSheet4Region(batCreateSheetInfo, dictSheets);
            }
            
        }

        private void AddSheet4Region(BatCreateSheetInfo batCreateSheetInfo, Dictionary<string, bool> dictSheets)
        {
            string strSheetName = null;
            foreach (Microsoft.Office.Interop.Excel.Range item in batCreateSheetInfo.NameRegion.Cells)
            {
                dynamic value = item.Text;
                if (!string.IsNullOrEmpty(value))
                {
                    // Only text that GetValidWorksheetName accepts becomes a sheet, and the name
                    // it returns in strSheetName is the base for the uniqueness counter.
                    if (KCommFunc.GetValidWorksheetName(value, ref strSheetName))
                    {
                        int seed = 0;
                        var prefix = strSheetName;
                        // Appends an increasing counter to the base name until the name is free;
                        // with Data and Data1 taken, the loop yields Data2.
                        while (dictSheets.ContainsKey(strSheetName))
                        {
                            seed++;
                            strSheetName = prefix + seed.ToString();
                        }
                        dictSheets.Add(strSheetName,true);
                         
                        var oSht = AddSheet();
                        oSht.Name = strSheetName;
                        this.FillSheetName2Cell(oSht);
                    }
                }
            }
           
        }

        private void AddSheet4Blank(BatCreateSheetInfo batCreateSheetInfo, Dictionary<string, bool> dictSheets)
        {
            // An invalid prefix or suffix shows a message and ends the numbered pass before any
            // sheet is added.
            if (!KCommFunc.IsValidPathOrName(batCreateSheetInfo.NewBlankSheetName_Prefix))
            {
                MessageBoxExt.Show(string.Format("前缀字符串：{0}是非法！,即不能包括 ：/\\?*:[]' 中的任何一个",
                    batCreateSheetInfo.NewBlankSheetName_Prefix), null);
                return;
            }

            if (!KCommFunc.IsValidPathOrName(batCreateSheetInfo.NewBlankSheetName_Suffix))
            {
                MessageBoxExt.Show(string.Format("后缀字符串：{0}是非法！,即不能包括 ：/\\?*:[]' 中的任何一个",
                    batCreateSheetInfo.NewBlankSheetName_Suffix), null);
                return;
            }
            string strSheetName = null;
            for (var i = 1; i <= batCreateSheetInfo.NewBlankCount; i++)
            {
                var n = i;
                try
                {
                    strSheetName = string.Format("{0}{1}{2}", batCreateSheetInfo.NewBlankSheetName_Prefix, n,
                         batCreateSheetInfo.NewBlankSheetName_Suffix);
                    // n starts at the loop index and climbs past taken names. With prefix S, an
                    // empty suffix, a count of 2 and an existing sheet S1, i=1 gives S2, then i=2
                    // finds S2 reserved and gives S3.
                    while (dictSheets.ContainsKey(strSheetName))
                    {
                        strSheetName = string.Format("{0}{1}{2}", batCreateSheetInfo.NewBlankSheetName_Prefix, ++n,
                            batCreateSheetInfo.NewBlankSheetName_Suffix);
                    }

                    if (KCommFunc.GetValidWorksheetName(strSheetName, ref strSheetName))
                    {
                        dictSheets.Add(strSheetName, true);
                        var oSht = AddSheet();
                        oSht.Name = strSheetName;
                        this.FillSheetName2Cell(oSht);
                    }
                }
                catch (Exception e)
                {
                    // A failure on one sheet is logged, and the loop goes on with the next index.
                    s_log.Error(e);
                }
            }
        }

        private void FillSheetName2Cell(Worksheet sht)
        {
            // An empty address means no cell is filled; a bad address or a failed write is logged
            // rather than raised.
            if (!string.IsNullOrEmpty(m_batCreateSheetInfo.FillWorksheetName2CellsAddress))
            {
                try
                {
                    sht.Range[m_batCreateSheetInfo.FillWorksheetName2CellsAddress, Missing.Value].Value =
                        sht.Name;
                }
                catch (Exception e)
                {
                    s_log.Error(e);
                }
            }
        }

        /// <summary>
        /// Each new sheet goes after the last one, so in the copy branch the sheet at index Count
        /// is the copy just made.
        /// </summary>
        private Worksheet AddSheet()
        {
            Worksheet oSht=null;
            if (m_batCreateSheetInfo.CreateType == CreateType.NewBlankSheet)
            {
                // Any value other than NewBlankSheet copies the template, so TemplateWorksheet must
                // then be set.
                oSht = (Worksheet) Connect.ActiveWorkBook.Sheets.Add(After: Connect.ActiveWorkBook.Sheets[Connect.ActiveWorkBook.Sheets.Count]);
            }
            else
            {
                m_batCreateSheetInfo.TemplateWorksheet.Copy(After: Connect.ActiveWorkBook.Sheets[Connect.ActiveWorkBook.Sheets.Count]);
                oSht = (Worksheet)Connect.ActiveWorkBook.Sheets[Connect.ActiveWorkBook.Sheets.Count];
            }

            return oSht;
        }
    }
}
