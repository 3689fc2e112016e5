/*
 * Wraps a boolean Value together with an Ignorable flag, both set through one of two constructors.
 */
namespace LANLAVAN.Units
{
    public class KBoolean
    {
        public bool Value;
        public bool Ignorable;

        /// <summary>
        /// Leaves Ignorable false; use the two-argument constructor to set it.
        /// </summary>
        public KBoolean(bool value)
        {
            Value = value;
            Ignorable = false;
        }

        public KBoolean(bool value, bool ignorable)
        {
            Value = value;
            Ignorable = ignorable;
        }
    }
}
