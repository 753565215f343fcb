/*
 * Password-account backend: login from credentials or from a stored UserOrdinary, renewal and
 * logout. Per the facade tests, a null Renew result leads to logging out.
 */
using System.Threading;
using System.Threading.Tasks;

namespace DeepL.Models.Account
{
    public interface IAccountService
    {
        Task<UserBase> Login(UserLogin userLogin, CancellationToken cancellationToken);

        Task<UserBase> Login(UserOrdinary userOrdinary, CancellationToken cancellationToken);

        Task<UserBase?> Renew(UserOrdinary userOrdinary, CancellationToken cancellationToken);

        Task Logout(UserOrdinary userOrdinary, bool isUserTriggered, CancellationToken cancellationToken);
    }
}
