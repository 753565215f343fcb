/*
 * Common root of parsed links, valid or invalid, returned by the factory.
 */
namespace DeepL.Models.Account
{
    public interface IDeepLSchemeUrlBase
    {

    }
}
