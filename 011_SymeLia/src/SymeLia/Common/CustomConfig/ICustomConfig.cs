/*
 * Describes a pair of untyped Load and Save operations on one object.
 */
namespace SymeLia.Common.CustomConfig
{
    public interface ICustomConfig
    {
        void Load(object obj);

        void Save(object obj);
    }
}
