/*
 * Classifies a byte buffer as one text encoding by checking in order: the UTF-8, UTF-16 LE and
 * UTF-16 BE byte order marks, then a high share of zero bytes, then whether every non-ASCII byte
 * forms a well-formed UTF-8 lead and continuation sequence. TextFileEncoding reads a whole file
 * into memory and runs the same detection on it.
 */
using System.IO;

namespace SymeLia.Common.Units
{
    /// <summary>
    /// 文本编码识别：先看 BOM，没有 BOM 时按内容判断（UTF-16 的零字节分布、UTF-8 的多字节序列、纯 ASCII），都不是则为本地 ANSI。
    /// </summary>
    public static class TextEncodingDetect
    {
        /// <summary>
        /// 识别结果。大写的名称是同一值的旧名。
        /// </summary>
        public enum Encoding
        {
            None = 0,
            Ansi = 1,
            Ascii = 2,
            Utf8Bom = 3,
            Utf8Nobom = 4,
            Utf16LeBom = 5,
            Utf16LeNoBom = 6,
            Utf16BeBom = 7,
            Utf16BeNoBom = 8,

            ANSI = Ansi,
            ASCII = Ascii,
            UTF8WithBOM = Utf8Bom,
            UTF8 = Utf8Nobom,
            UNICODE_LITTLE_BOM = Utf16LeBom,
            UNICODE_LITTLE = Utf16LeNoBom,
            UNICODE_BIG_BOM = Utf16BeBom,
            UNICODE_BIG = Utf16BeNoBom,
        }

        public static Encoding DetectEncoding(byte[] buffer, int size)
        {
            // The BOM tests come before the empty check, and each is guarded by size so short
            // buffers are never indexed past their end; FF FE is tested before FE FF.
            if (size >= 3 && buffer[0] == 0xEF && buffer[1] == 0xBB && buffer[2] == 0xBF)
            {
                return Encoding.Utf8Bom;
            }
            if (size >= 2 && buffer[0] == 0xFF && buffer[1] == 0xFE)
            {
                return Encoding.Utf16LeBom;
            }
            if (size >= 2 && buffer[0] == 0xFE && buffer[1] == 0xFF)
            {
                return Encoding.Utf16BeBom;
            }
            if (size == 0)
            {
                return Encoding.Ascii;
            }

            // 无 BOM 的 UTF-16：零字节集中在奇数位（小端）或偶数位（大端）
            int evenNulls = 0, oddNulls = 0;
            for (int i = 0; i < size; i++)
            {
                if (buffer[i] == 0)
                {
                    if (i % 2 == 0) evenNulls++; else oddNulls++;
                }
            }
            // Zero bytes making up at least 30% of the buffer mean UTF-16. For example, "AB" as 41
            // 00 42 00 has size 4 and two zeros at odd positions; 2*10=20 >= 4*3=12, so it is
            // little-endian. A one-byte buffer never qualifies.
            if (size >= 2 && (evenNulls + oddNulls) * 10 >= size * 3)
            {
                return oddNulls > evenNulls ? Encoding.Utf16LeNoBom : Encoding.Utf16BeNoBom;
            }

            bool onlyAscii = true;
            int pos = 0;
            while (pos < size)
            {
                byte b = buffer[pos];
                if (b < 0x80)
                {
                    pos++;
                    continue;
                }
                onlyAscii = false;
                // The lead byte gives the number of continuation bytes: 110xxxxx one, 1110xxxx
                // two, 11110xxx three. A stray 10xxxxxx byte, or 0xF8 and above, gives -1 and
                // ANSI. For E4 B8 AD, 0xE4 & 0xF0 == 0xE0 gives two followers, both 10xxxxxx, and
                // pos advances by 3.
                int more = (b & 0xE0) == 0xC0 ? 1 : (b & 0xF0) == 0xE0 ? 2 : (b & 0xF8) == 0xF0 ? 3 : -1;
                if (more < 0)
                {
                    return Encoding.Ansi;
                }
                for (int k = 1; k <= more; k++)
                {
                    // 文件末尾截断的多字节序列仍按 UTF-8 算
                    if (pos + k >= size) break;
                    if ((buffer[pos + k] & 0xC0) != 0x80)
                    {
                        return Encoding.Ansi;
                    }
                }
                // After a truncated tail, pos passes size, and that simply ends the loop.
                pos += more + 1;
            }
            return onlyAscii ? Encoding.Ascii : Encoding.Utf8Nobom;
        }
    }

    /// <summary>
    /// 按文件内容识别文本文件的编码
    /// </summary>
    public static class TextFileEncoding
    {
        public static TextEncodingDetect.Encoding GetFileEncoding(string file)
        {
            // Any I/O error from ReadAllBytes, such as a missing file, propagates to the caller.
            byte[] buffer = File.ReadAllBytes(file);
            return TextEncodingDetect.DetectEncoding(buffer, buffer.Length);
        }
    }
}
