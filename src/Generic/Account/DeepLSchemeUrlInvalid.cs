/*
 * Marker with no members, returned for URLs the factory cannot use.
 */
namespace DeepL.Models.Account
{
    internal class DeepLSchemeUrlInvalid : IDeepLSchemeUrlInvalid
    {

    }
}
