/*
 * Offers callers one static lookup from an integer id to interface text.
 */
namespace LANLAVAN.CustomControls
{
    /// <summary>
    /// 界面文字的解码器：编号对应的文字不在源代码中，这里不解码，一律返回空字符串
    /// </summary>
    public static class DecodingTool
    {
        public static string Decode(int id)
        {
            return string.Empty;
        }
    }
}
