/*
 * Shows Windows Forms message boxes whose text and caption are first treated as ids and looked up
 * through the GetStringMethod delegate. The literal two-character sequence backslash-n is then
 * turned into real line breaks. ToolName and FunctionName are static, shared by every call, and
 * form the default title, so callers set them and the delegate before showing anything. The Show
 * overloads keep the original string when the lookup gives null or empty. The PublicMessage
 * variants take the lookup result as it is.
 */
using System;
using System.Windows.Forms;

namespace LANLAVAN.Melretro.KLocalhost
{
    public class MessageBoxExt
    {
        /// <summary>
        /// When this is unset, GetString catches the failed call and returns the id unchanged, so
        /// the raw ids are displayed.
        /// </summary>
        public static GetString GetStringMethod { set; get; }
        public static string ToolName { get; set; }
        public static string FunctionName { get; set; }

        /// <summary>
        /// The looked-up text is a composite format whose placeholder receives _params.
        /// </summary>
        public static DialogResult Show(string text_params, string _params, string caption, MessageBoxButtons buttons
                                        , MessageBoxIcon icon, IWin32Window owner)
        {
            string TextToPrint = GetString(text_params);
            if (!string.IsNullOrEmpty(TextToPrint))
            {
                text_params = TextToPrint;
            }
            string CaptionToUse = GetString(caption);
            if (!string.IsNullOrEmpty(CaptionToUse))
            {
                caption = CaptionToUse;
            }

            // Formatting happens after lookup, so the translated string must carry the
            // placeholder. Stray braces throw FormatException.
            return MessageBox.Show(string.Format(text_params, _params).Replace("\\n", Environment.NewLine), caption, buttons, icon);
        }
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons
                                        , MessageBoxIcon icon, IWin32Window owner)
        {
            string TextToPrint = GetString(text);
            if (!string.IsNullOrEmpty(TextToPrint))
            {
                text = TextToPrint;
            }
            string CaptionToUse = GetString(caption);
            if (!string.IsNullOrEmpty(CaptionToUse))
            {
                caption = CaptionToUse;
            }

            return MessageBox.Show(text.Replace("\\n", Environment.NewLine), caption, buttons, icon);
        }




        public static DialogResult Show(string text, MessageBoxButtons buttons
                                        , MessageBoxIcon icon, IWin32Window owner = null)
        {
            string TextToPrint = GetString(text);
            if (!string.IsNullOrEmpty(TextToPrint))
            {
                text = TextToPrint;
            }

            // A null ToolName or FunctionName concatenates as empty, so the title may be blank.
            return MessageBox.Show(owner, text.Replace("\\n", Environment.NewLine), ToolName + FunctionName, buttons, icon);
        }

        public static DialogResult Show(string text, IWin32Window owner = null)
        {
            string TextToPrint = GetString(text);
            if (!string.IsNullOrEmpty(TextToPrint))
            {
                text = TextToPrint;
            }
            // With no owner, the overload without a window is used rather than passing null.
            if (owner == null)
            {
                return MessageBox.Show(text.Replace("\\n", Environment.NewLine), ToolName + FunctionName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            return MessageBox.Show(owner, text.Replace("\\n", Environment.NewLine), ToolName + FunctionName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        public static DialogResult PublicMessageAll(string xHintStr, string _params, IWin32Window owner)
        {
            // Unlike Show, there is no fallback here: a null lookup result reaches string.Format,
            // which throws.
            xHintStr = GetString(xHintStr);
            xHintStr = string.Format(xHintStr, _params);
            return MessageBox.Show(xHintStr.Replace("\\n", Environment.NewLine), ToolName + FunctionName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// No lookup is made; the text is shown as given.
        /// </summary>
        public static DialogResult PublicMessageAll(string xHintStr, IWin32Window owner)
        {

            return MessageBox.Show(xHintStr.Replace("\\n", Environment.NewLine), ToolName + FunctionName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult PublicMessage(string xHintStr, IWin32Window owner)
        {
            xHintStr = GetString(xHintStr);
            return MessageBox.Show(xHintStr.Replace("\\n", Environment.NewLine), ToolName + FunctionName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        public static DialogResult PublicMessage(string xHintStr, string xTitleId, IWin32Window owner)
        {
            xHintStr = GetString(xHintStr);
            // The title comes from the lookup, with no fallback to the id or to ToolName.
            string xTitleToUse = GetString(xTitleId);
            return MessageBox.Show(xHintStr.Replace("\\n", Environment.NewLine), xTitleToUse, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void PublicMessage2(string xHintStr, string xTitleId)
        {
            // A missing title falls back to ToolName alone, and the title itself is never looked
            // up. The dialog result is discarded.
            if (string.IsNullOrEmpty(xTitleId))
            {
                xTitleId = ToolName;
            }
            xHintStr = GetString(xHintStr);
            MessageBox.Show(xHintStr.Replace("\\n", Environment.NewLine), xTitleId, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        /// <summary>
        /// Every exception is swallowed, and s still holds id, so any failure returns the id. A
        /// null returned by the delegate is passed back unchanged.
        /// </summary>
        private static string GetString(string id)
        {
            string s = id;
            try
            {
                s = GetStringMethod(id);
            }
            catch
            {
            }
            return s;
        }
    }
    /// <summary>
    /// The lookup signature GetStringMethod must match: it receives an id and returns the text to
    /// display.
    /// </summary>
    public delegate string GetString(string id);
}
