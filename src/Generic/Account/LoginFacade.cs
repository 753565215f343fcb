/*
 * Holds the login state for the app. Login and Logout dispatch on the input kind or the current
 * user type, either to the account service for ordinary users or to the SSO login, and a one-slot
 * semaphore keeps the two from running at the same time. Each result is stored in user
 * configuration and published through behavior subjects for the user and the token, so a new
 * subscriber gets the latest value at once. After a login, polling renews the session on a timer
 * and after a wake-up, and a failed renewal logs out and asks for the login screen.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using DeepL.Utilities.Extensions;
using JetBrains.Annotations;
using MrMeeseeks.ResXToViewModelGenerator;
using DeepL.Utilities.Logging;
using DeepL.Models.SleepMode;
using DeepL.Models.OptionsHandling;

namespace DeepL.Models.Account
{
    [UsedImplicitly]
    internal class LoginFacade 
        :
        ILoginFacade,
        IInitializeAsync
    {
        #region Constructors

        public LoginFacade(
            IAccountService accountService,
            ISsoLogin ssoLogin,
            IUserConfigurationHandling userConfigurationHandling,
            ICurrentTextsViewModel currentTextsViewModel,
            Func<UserNone> userNoneFactory,
            ISleepMode sleepMode,
            Utilities.Logging.ILogger logger,
            IRequestDisplayLogin requestDisplayLogin,
            CompositeDisposable compositeDisposable)
        {
            this.accountService = accountService;
            this.ssoLogin = ssoLogin;
            this.userConfigurationHandling = userConfigurationHandling;
            this.currentTextsViewModel = currentTextsViewModel;
            this.userNoneFactory = userNoneFactory;
            this.sleepMode = sleepMode;
            this.logger = logger;
            this.requestDisplayLogin = requestDisplayLogin;

            // Registering it with the shared CompositeDisposable ends any running poll when that
            // container is disposed.
            periodicChecksOfActiveLogin.DisposeLaterBy(compositeDisposable);

            // Starts with UserNone and an empty token, so CurrentUser and CurrentToken have a
            // value before the first login.
            observeUserChanges = new BehaviorSubject<IUser>(userNoneFactory())
                .DisposeLaterBy(compositeDisposable);
            observeToken = new BehaviorSubject<string>("")
                .DisposeLaterBy(compositeDisposable);
            observeMigrationRequest = new Subject<UserToMigrateToSso>()
                .DisposeLaterBy(compositeDisposable);
        }

        #endregion

        #region LoginLogoutObserver

        public IObservable<IUser> ObserveUserChanges => observeUserChanges.AsObservable();
        public IObservable<string> ObserveToken => observeToken.AsObservable();
        public IUser CurrentUser => observeUserChanges.Value;
        public string CurrentToken => observeToken.Value;
        public IObservable<UserToMigrateToSso> ObserveMigrationRequest => observeMigrationRequest.AsObservable();

        #endregion

        #region Polling

        private void SetupPolling()
        {
            // Replacing the serial disposable disposes the previous poll pipeline, so only one
            // pipeline is active; for UserNone it stays empty.
            periodicChecksOfActiveLogin.Disposable = Disposable.Empty; // Cancel previous polling
            if (CurrentUser is UserNone) // Don't setup polling if current user is UserNone
            {
                return;
            }

            var cd = new CompositeDisposable();
            // Each tick stores a fresh CancellationDisposable here. Storing it disposes the
            // previous one, which cancels a renewal still running from the last tick.
            var cancellationDisposables = new SerialDisposable()
                .DisposeLaterBy(cd);

            // Ticks arrive every LoginRenewInterval (five minutes) and ten seconds after each
            // wake-up from sleep, merged into one stream.
            Observable
                .Merge(
                    Observable.Interval(Constants.LoginRenewInterval).SelectUnit(),
                    sleepMode.ObserveWakeUp.Delay(TimeSpan.FromSeconds(10)))
                .Select(_ =>
                {
                    var disposable = new CancellationDisposable();
                    cancellationDisposables.Disposable = disposable;
                    return disposable;
                })
                .SelectMany(async cancellationDisposable =>
                {
                    UserBase? user;
                    // The user is read at tick time, so a login or logout between ticks changes
                    // which service does the renewal.
                    switch (CurrentUser)
                    {
                        case UserSso userSso:
                            user = await ssoLogin
                                .Renew(userSso, cancellationDisposable.Token)
                                .ConfigureAwait(false);
                            break;
                        case UserOrdinary userOrdinary:
                            user = await accountService
                                .Renew(userOrdinary, cancellationDisposable.Token)
                                .ConfigureAwait(false);
                            break;
                        default:
                            user = null;
                            break;
                    }
                    // A null result means the renewal failed or the user type has no renewal;
                    // Logout then also clears this polling.
                    if (user == null)
                    {
                        logger.Warning($"[{nameof(LoginFacade)}] Logout triggered by failed renewal");
                        await LogoutAndShowLogin();
                    }

                    return user;
                })
                .Where(u => u != null)
                .OfType<IUser>()
                .Subscribe(PersistUser)
                .DisposeLaterBy(cd);

            // Disposing periodicChecksOfActiveLogin later disposes both the subscription and the
            // cancellation holder inside cd.
            periodicChecksOfActiveLogin.Disposable = cd;
        }
        #endregion

        #region LoginLogout

        public async Task Initialize()
        {
            // Only a stored user with an identity and KeepLogin set is logged in again at
            // start-up; a failure is logged and not rethrown.
            if (userConfigurationHandling.User is IUserWithIdentity userAsUserWithIdentity
                && userAsUserWithIdentity.KeepLogin)
            {
                try
                {
                    await Login(userAsUserWithIdentity, CancellationToken.None)
                        .ConfigureAwait(false);
                }
                catch (Exception e)
                {
                    logger.Warning($"Initial login failed: {{e}}", e);
                }
            }
        }

        public async Task Login(ILoginInput loginInput, CancellationToken cancellationToken)
        {
            var semaphoreAcquired = false;
            try
            {
                // Cleared before waiting, so a failed or cancelled login leaves no old input for
                // LogoutAndShowLogin; it is set again only after a service returns a user.
                lastLoginInput = null;
                // Cancellation while waiting throws before the flag is set, so finally does not
                // release a slot that was never taken.
                await loginLogoutSemaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
                semaphoreAcquired = true;
                // An input of no known kind yields UserNone, which is stored and starts no
                // polling.
                UserBase user = loginInput switch
                {
                    UserLogin userLogin => await accountService.Login(userLogin, cancellationToken).ConfigureAwait(false),
                    UserOrdinary userOrdinary => await accountService.Login(userOrdinary, cancellationToken).ConfigureAwait(false),
                    ISsoLoginInput ssoLoginInput => await ssoLogin.Login(ssoLoginInput, cancellationToken).ConfigureAwait(false),
                    UserSso userSso => await ssoLogin.Login(userSso, cancellationToken).ConfigureAwait(false),
                    _ => userNoneFactory()
                };
                lastLoginInput = loginInput;

                // A user who must migrate to SSO is only announced; the stored user, the token and
                // the polling stay as they were.
                if (user is UserToMigrateToSso userToMigrateToSso)
                {
                    observeMigrationRequest.OnNext(userToMigrateToSso);
                }
                else
                {
                    PersistAndNotifyUser(user);
                    SetupPolling();
                }
            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception e) when (!(e is LoginExceptionBase))
            {
                // Reached only for exceptions that are not login exceptions; LoginExceptionBase
                // subclasses pass through unchanged, and cancellation was swallowed above.
                throw new LoginException(e, DeepL.Utilities.Logging.Severity.Error);
            }
            finally
            {
                if (semaphoreAcquired)
                {
                    loginLogoutSemaphore.Release();
                }
            }
        }

        public async Task Logout(bool isUserTriggered)
        {
            try
            {
                // Waits without a token, so a logout cannot be cancelled and queues behind a
                // running login.
                await loginLogoutSemaphore.WaitAsync().ConfigureAwait(false);
                switch (CurrentUser)
                {
                    case UserOrdinary ordinary:
                        await accountService.Logout(ordinary, isUserTriggered, CancellationToken.None).ConfigureAwait(false);
                        break;
                    case UserSso sso:
                        await ssoLogin.Logout(sso, isUserTriggered, CancellationToken.None).ConfigureAwait(false);
                        break;
                    // Returning here still runs finally, which clears the polling and releases the
                    // semaphore; user types not matched fall through and become UserNone.
                    case UserNone _:
                        return;
                }
                PersistAndNotifyUser(userNoneFactory());
            }
            catch (LoginExceptionBase)
            {
                // Even when the service logout fails, the local user becomes UserNone before the
                // error is rethrown or wrapped.
                PersistAndNotifyUser(userNoneFactory());
                throw;
            }
            catch (Exception e)
            {
                PersistAndNotifyUser(userNoneFactory());
                throw new LoginException(e, DeepL.Utilities.Logging.Severity.Error);
            }
            finally
            {
                periodicChecksOfActiveLogin.Disposable = Disposable.Empty; // Cancel polling
                loginLogoutSemaphore.Release();
            }
        }

        public async Task LogoutAndShowLogin()
        {
            // A failed logout is only logged; the login request is still sent.
            try
            {
                await Logout(isUserTriggered: false).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                logger.Warning($"Logout failed: {{e}}", e);
            }

            // Prefill values come from the last successful login input: the e-mail from UserLogin
            // or UserOrdinary and the domain from SSO input. Other kinds give empty strings.
            var eMail = lastLoginInput switch
            {
                UserLogin withEmail => withEmail.EMail,
                UserOrdinary withIdentity => withIdentity.EMail,
                _ => string.Empty
            };
            var domain = lastLoginInput switch
            {
                ISsoLoginInput withDomain => withDomain.Domain,
                _ => string.Empty
            };

            // Without a last input, the default username and password request goes out with no
            // expired-session message. Otherwise the page follows the input kind: SSO for
            // ISsoLoginInput or UserSso.
            var displayLoginRequest = lastLoginInput == null
                ? DisplayLoginRequest.UsernameAndPassword
                : new DisplayLoginRequest(
                    lastLoginInput switch
                    {
                        ISsoLoginInput _ => LoginPage.Sso,
                        UserSso _ => LoginPage.Sso,
                        _ => LoginPage.UsernamePassword
                    },
                    currentTextsViewModel.CurrentTexts.loginscreen_session_expired,
                    eMail,
                    domain);

            requestDisplayLogin.ShowLogin(displayLoginRequest);
        }
        #endregion

        #region UserChanges

        /// <summary>
        /// Used by polling: stores and publishes the user without a log line.
        /// </summary>
        private void PersistUser(IUser user)
        {
            userConfigurationHandling.User = user;
            observeUserChanges.OnNext(user);
            NotifyToken(user);
        }

        /// <summary>
        /// Used by Login and Logout. The configuration is written first, then the user stream and
        /// then the token stream, so a subscriber to the user stream already sees the stored user.
        /// </summary>
        private void PersistAndNotifyUser(IUser user)
        {
            userConfigurationHandling.User = user;
            var message = user switch
            {
                UserOrdinary _ => "Logged in user ordinarily.",
                UserSso _ => "Logged in user over SSO.",
                UserNone _ => "Logged out current user.",
                _ => "Something unexpected happened during login/logout."
            };
            logger.Info(message);
            observeUserChanges.OnNext(user);
            NotifyToken(user);
        }

        private void NotifyToken (IUser user)
        {
            // Users without an identity publish an empty token.
            observeToken.OnNext(user is IUserWithIdentity userWithIdentity ? userWithIdentity.Token : "");
        }

        #endregion

        #region Fields

        private readonly IAccountService accountService;
        private readonly ISsoLogin ssoLogin;
        private readonly IUserConfigurationHandling userConfigurationHandling;
        private readonly ICurrentTextsViewModel currentTextsViewModel;
        private readonly Func<UserNone> userNoneFactory;
        private readonly ISleepMode sleepMode;
        private readonly Utilities.Logging.ILogger logger;
        private readonly BehaviorSubject<IUser> observeUserChanges;
        private readonly BehaviorSubject<string> observeToken;
        private readonly Subject<UserToMigrateToSso> observeMigrationRequest;
        /// <summary>
        /// One slot, so Login and Logout run one at a time.
        /// </summary>
        private readonly SemaphoreSlim loginLogoutSemaphore = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Holds the current polling pipeline; replacing or clearing it disposes the old one.
        /// </summary>
        private readonly SerialDisposable periodicChecksOfActiveLogin = new SerialDisposable();
        private readonly IRequestDisplayLogin requestDisplayLogin;
        /// <summary>
        /// Null until a login succeeds, and reset at the start of each Login.
        /// </summary>
        private ILoginInput? lastLoginInput;

        #endregion
    }
}
