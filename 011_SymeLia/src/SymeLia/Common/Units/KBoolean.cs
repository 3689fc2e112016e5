/*
 * Pairs a boolean value with an Ignorable flag. The one-argument constructor sets Ignorable to
 * false.
 */
namespace SymeLia.Common.Units
{
    public class KBoolean
    {
        public bool Value;
        public bool Ignorable;

        public KBoolean(bool value)
        {
            this.Value = value;
            this.Ignorable = false;

        }

        public KBoolean(bool value, bool ignorable)
        {
            this.Value = value;
            this.Ignorable = ignorable;
        }
    }
}
