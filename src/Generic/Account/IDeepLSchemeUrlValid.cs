/*
 * Parent of the link kinds that ISsoLogin.DeepLSchemeCallback accepts.
 */
namespace DeepL.Models.Account
{
    public interface IDeepLSchemeUrlValid : IDeepLSchemeUrlBase
    {

    }
}
