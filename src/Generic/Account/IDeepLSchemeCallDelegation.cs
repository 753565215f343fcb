/*
 * Dispatches a link parsed by IDeepLSchemeUrlFactory to its handler.
 */
namespace DeepL.Models.Account
{
    public interface IDeepLSchemeCallDelegation
    {
        void Delegate(IDeepLSchemeUrlBase deepLSchemeUrlBase);
    }
}
