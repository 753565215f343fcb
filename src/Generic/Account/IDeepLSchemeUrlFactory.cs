/*
 * Parses link text into a code, error or invalid link object.
 */
namespace DeepL.Models.Account
{
    public interface IDeepLSchemeUrlFactory
    {
        IDeepLSchemeUrlBase Create(string urlText);
    }
}
