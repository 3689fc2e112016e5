/*
 * Load has an empty body, so calling it has no effect.
 */
namespace SymeLia.ProfessionalTab
{
    public class Entry
    {
        public static void Load()
        {

        }
    }
}
