/*
 * Declares an empty guide class with only a parameterless constructor.
 */
namespace SymeLia.Common.Net
{
    public class KActiveExceptionGuide
    {
        public KActiveExceptionGuide()
        {

        }
    }
}
