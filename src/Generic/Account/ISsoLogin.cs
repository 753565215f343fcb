/*
 * SSO counterpart of IAccountService. As the facade tests expect, login from a domain finishes
 * only after DeepLSchemeCallback delivers the matching code link.
 */
using System.Threading;
using System.Threading.Tasks;

namespace DeepL.Models.Account
{
    public interface ISsoLogin
    {
        Task<UserBase> Login(ISsoLoginInput ssoLoginInput, CancellationToken cancellationToken);

        Task<UserBase> Login(UserSso userSso, CancellationToken cancellationToken);

        Task<UserBase?> Renew(UserSso userSso, CancellationToken cancellationToken);

        Task Logout(UserSso userSso, bool isUserTriggered, CancellationToken cancellationToken);

        void DeepLSchemeCallback(IDeepLSchemeUrlValid deepLSchemeUrlValid);
    }
}
