/*
 * Result for text that is no usable link, such as an empty code.
 */
namespace DeepL.Models.Account
{
    public interface IDeepLSchemeUrlInvalid : IDeepLSchemeUrlBase
    {

    }
}
