// Stands in for the obfuscator's string decoder (Protection.StringDecoder), whose runtime is not part of the sources.
// The hidden strings stay hidden: every id decodes to an empty string.
namespace Protection
{
    public static class StringDecoder
    {
        public static string Decode(int id)
        {
            return string.Empty;
        }
    }
}
