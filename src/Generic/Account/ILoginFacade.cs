/*
 * Entry point for signing in and out: current and observable user and token, SSO migration
 * requests, login from any ILoginInput, and logout that can also show the login page.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace DeepL.Models.Account
{
    public interface ILoginFacade
    {
        IObservable<IUser> ObserveUserChanges { get; }

        IObservable<string> ObserveToken { get; }

        IUser CurrentUser { get; }

        string CurrentToken { get; }

        IObservable<UserToMigrateToSso> ObserveMigrationRequest { get; }

        Task Login(ILoginInput loginInput, CancellationToken cancellationToken);

        Task Logout(bool isUserTriggered);

        Task LogoutAndShowLogin();
    }
}
