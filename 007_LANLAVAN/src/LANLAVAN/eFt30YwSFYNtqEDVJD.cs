/*
 * Looks up strings by numeric id; PgkV0SyDJ4 ignores the id and returns an empty string for every
 * one.
 */
namespace LANLAVAN
{
    /// <summary>
    /// 加密字符串的解码入口（FrmFormatGoto 的控件名和提示文字）。字符串保持加密：不解码，返回空串。
    /// </summary>
    internal static class eFt30YwSFYNtqEDVJD
    {
        internal static class es1bfhmY2lVdDBEZ2O
        {
            internal static string PgkV0SyDJ4(int id)
            {
                return string.Empty;
            }
        }
    }
}
