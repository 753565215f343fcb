// Stand-in for DeepL's sign-in backend and the organisations' SSO identity providers, which can't be reached here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DeepL.Models;
using DeepL.Models.Account;
using DeepL.Utilities.Logging;
using EnumsNET;

namespace DeepL.SignIn
{
    public class SignInBackend : IAccountService, ISsoLogin
    {
        #region Constructors

        public SignInBackend(IEnumerable<(string EMail, string Password, string? SsoDomain)> accounts)
        {
            this.accounts = accounts.ToList();
        }

        #endregion

        #region IAccountService

        public Task<UserBase> Login(UserLogin userLogin, CancellationToken cancellationToken)
        {
            var account = accounts.FirstOrDefault(a => a.EMail == userLogin.EMail && a.Password == userLogin.Password);
            if (account.EMail == null)
            {
                throw new UnauthorizedAccessException("Unknown e-mail or wrong password.");
            }
            var accountInformation = new AccountInformation(account.EMail, account.EMail, default, default, default, account.SsoDomain ?? "", Enumerable.Empty<AccountProduct>());
            return Task.FromResult<UserBase>(accountInformation.NeedsSsoMigration
                ? new UserToMigrateToSso(accountInformation.Email, accountInformation.SsoIdentityProvider)
                : new UserOrdinary(accountInformation.Email, Issue(), userLogin.KeepLogin));
        }

        public Task<UserBase> Login(UserOrdinary userOrdinary, CancellationToken cancellationToken) => Live(userOrdinary);

        public Task<UserBase?> Renew(UserOrdinary userOrdinary, CancellationToken cancellationToken) =>
            Task.FromResult<UserBase?>(End(userOrdinary.Token) ? new UserOrdinary(userOrdinary.EMail, Issue(), userOrdinary.KeepLogin) : null);

        public Task Logout(UserOrdinary userOrdinary, bool isUserTriggered, CancellationToken cancellationToken) => Task.FromResult(End(userOrdinary.Token));

        #endregion

        #region ISsoLogin

        public async Task<UserBase> Login(ISsoLoginInput ssoLoginInput, CancellationToken cancellationToken)
        {
            var callback = new TaskCompletionSource<IDeepLSchemeUrlValid>(TaskCreationOptions.RunContinuationsAsynchronously);
            ssoCallback = callback;
            using (cancellationToken.Register(() => callback.TrySetCanceled()))
            {
                if (await callback.Task.ConfigureAwait(false) is IDeepLSchemeError error)
                {
                    throw Enums.TryParse(error.Error, false, out SsoErrorCodes errorCode, EnumFormat.EnumMemberValue)
                        ? new SsoException(errorCode, null, Severity.Error)
                        : new SsoException(SsoErrorCodes.Unknown, error.Error, Severity.Error);
                }
                return new UserSso(Issue(), false);
            }
        }

        public Task<UserBase> Login(UserSso userSso, CancellationToken cancellationToken) => Live(userSso);

        public Task<UserBase?> Renew(UserSso userSso, CancellationToken cancellationToken) =>
            Task.FromResult<UserBase?>(End(userSso.Token) ? new UserSso(Issue(), userSso.KeepLogin) : null);

        public Task Logout(UserSso userSso, bool isUserTriggered, CancellationToken cancellationToken) => Task.FromResult(End(userSso.Token));

        public void DeepLSchemeCallback(IDeepLSchemeUrlValid deepLSchemeUrlValid) =>
            Interlocked.Exchange(ref ssoCallback, null)?.TrySetResult(deepLSchemeUrlValid);

        #endregion

        #region Tokens

        private string Issue()
        {
            var token = Guid.NewGuid().ToString("N");
            lock (tokens)
            {
                tokens.Add(token);
            }
            return token;
        }

        private bool End(string token)
        {
            lock (tokens)
            {
                return tokens.Remove(token);
            }
        }

        private Task<UserBase> Live(IUserWithIdentity user)
        {
            lock (tokens)
            {
                if (tokens.Contains(user.Token))
                {
                    return Task.FromResult((UserBase)user);
                }
            }
            throw new UnauthorizedAccessException("The session has ended.");
        }

        #endregion

        #region Fields

        private readonly List<(string EMail, string Password, string? SsoDomain)> accounts;
        private readonly HashSet<string> tokens = new HashSet<string>();
        private TaskCompletionSource<IDeepLSchemeUrlValid>? ssoCallback;

        #endregion
    }
}
