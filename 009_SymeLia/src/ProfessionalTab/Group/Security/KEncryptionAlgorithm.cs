/*
 * Encryption algorithm choices, where DES, with value 0, is the only member.
 */
namespace SymeLia.ProfessionalTab.Group.Security
{
    public enum KEncryptionAlgorithm
    {
        DES = 0
    }
}
