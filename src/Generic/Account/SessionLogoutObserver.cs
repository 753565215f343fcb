/*
 * Turns login-status reports into logouts. CheckLoginStatus pushes each report into a subject, a
 * one-second throttle passes on only the last report after a quiet second, and OnLoginChanged then
 * acts on it through the login facade. The injected CompositeDisposable owns the subscription,
 * while Dispose only tears down the subject.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using DeepL.Utilities.Extensions;
using JetBrains.Annotations;
using System;
using DeepL.Utilities.Logging;

namespace DeepL.Models.Account
{
    internal sealed class SessionLogoutObserver : ICheckLoginStatus, IDisposable
    {
        #region Constructors

        public SessionLogoutObserver(
            ILoginFacade loginFacade,
            CompositeDisposable compositeDisposable,
            Utilities.Logging.ILogger logger)
        {
            this.loginFacade = loginFacade;
            this.logger = logger;

            disposables.Add(loggedIns);
            // Example: reports at 0, 300 and 600 ms lead to a single call, with the 600 ms report,
            // at about 1600 ms.
            loggedIns.Throttle(TimeSpan.FromMilliseconds(1000))
                .SelectMany(OnLoginChanged)
                .Subscribe()
                .DisposeLaterBy(compositeDisposable);
        }

        #endregion

        #region Receiving

        private static readonly string userRequestedLogoutReason = "userRequestsLogout";

        private async Task<Unit> OnLoginChanged(Tuple<bool, string> tuple)
        {
            // Acts only when the report says logged out while the facade still has a logged-in
            // user.
            if (tuple.Item1 == false && loginFacade.CurrentUser.IsLoggedIn)
            {
                logger.Warning($"[SessionLogoutObserver] Logout triggered (Reason: {tuple.Item2})");

                // Any reason other than the user-request text ends with the login screen shown;
                // the user-request reason logs out without showing it.
                if (!userRequestedLogoutReason.Equals(tuple.Item2))
                {
                    // most probably due to token expiration
                    // will trigger new login mask
                    await loginFacade.LogoutAndShowLogin();
                }
                else
                {
                    await loginFacade.Logout(isUserTriggered: false);
                }
            }
            return Unit.Default;
        }

        public void CheckLoginStatus(bool isLoggedIn, string logoutReason) => loggedIns.OnNext(new Tuple<bool, string>(isLoggedIn, logoutReason));

        #endregion

        #region Dispose

        public void Dispose() => disposables.Dispose();

        #endregion

        #region Fields

        private readonly ILoginFacade loginFacade;
        private readonly Utilities.Logging.ILogger logger;
        private readonly CompositeDisposable disposables = new CompositeDisposable();
        private readonly Subject<Tuple<bool, string>> loggedIns = new Subject<Tuple<bool, string>>();

        #endregion
    }
}
