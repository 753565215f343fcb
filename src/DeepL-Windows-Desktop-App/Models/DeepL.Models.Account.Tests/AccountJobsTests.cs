/*
 * Exercises LoginFacade against mocked account and SSO services and a mocked user configuration
 * that remembers its User, with a wakeUps subject driving sleep-mode wake-ups. Each login-page
 * request from the real ObserveDisplayLoginRequest is collected into loginRequests. xUnit builds a
 * new instance per test, so every test starts from UserNone with fresh mocks. LoginAs drives a
 * password login that returns a chosen user, which most tests use to reach a logged-in state.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using DeepL.Models.OptionsHandling;
using DeepL.Models.SleepMode;
using DeepL.Utilities.Logging;
using Moq;
using MrMeeseeks.ResXToViewModelGenerator;
using Xunit;

namespace DeepL.Models.Account.Tests
{
    public class AccountJobsTests
    {
        #region Constructors

        public AccountJobsTests()
        {
            // SetupProperty makes User keep whatever is assigned, starting at UserNone, so tests
            // read back what the facade stored.
            userConfiguration.SetupProperty(c => c.User, new UserNone());
            // Fixes the session-expired text to "expired", which appears as Message in the
            // expected login-page requests.
            var texts = Mock.Of<ICurrentTextsViewModel>(v => v.CurrentTexts.loginscreen_session_expired == "expired");
            var sleepMode = Mock.Of<ISleepMode>(s => s.ObserveWakeUp == wakeUps);
            loginFacade = new LoginFacade(accountService.Object, ssoLogin.Object, userConfiguration.Object, texts, () => new UserNone(), sleepMode, logger, displayLoginRequest, disposables);
            displayLoginRequest.ObserveDisplayLoginViewRequest.Subscribe(loginRequests.Add);
        }

        #endregion

        #region Login

        [Fact]
        public async Task LoginSavesAndEmitsTheUserAndItsToken()
        {
            var users = new List<IUser>();
            loginFacade.ObserveUserChanges.Subscribe(users.Add);

            var user = await LoginAs(new UserOrdinary("a@b.c", "token", false));

            Assert.Same(user, userConfiguration.Object.User);
            Assert.Same(user, users.Last());
            Assert.Equal("token", await loginFacade.ObserveToken.FirstAsync());
        }

        /// <summary>
        /// Expects a plain service failure to be wrapped in LoginException with it as
        /// InnerException, and an SsoException to be passed on as the very same instance.
        /// </summary>
        [Fact]
        public async Task FailedLoginIsWrappedInLoginExceptionUnlessItIsOne()
        {
            var error = new InvalidOperationException("wrong password");
            accountService.Setup(s => s.Login(It.IsAny<UserLogin>(), default)).ThrowsAsync(error);
            var ssoError = new SsoException(SsoErrorCodes.DisabledIdentityProvider, null, Severity.Error);
            ssoLogin.Setup(s => s.Login(It.IsAny<ISsoLoginInput>(), default)).ThrowsAsync(ssoError);

            var loginException = await Assert.ThrowsAsync<LoginException>(() => loginFacade.Login(new UserLogin("a@b.c", "x", false), default));
            Assert.Same(error, loginException.InnerException);
            Assert.Same(ssoError, await Assert.ThrowsAsync<SsoException>(() => loginFacade.Login(new SsoLoginInput("acme.com"), default)));
        }

        /// <summary>
        /// The SSO login must wait for a code link. An empty code parses as invalid and leaves the
        /// login pending; only the link with code X triggers the mocked callback, which completes
        /// it with a UserSso.
        /// </summary>
        [Fact]
        public async Task SsoLoginIsFinishedByTheCodeLinkOnly()
        {
            var factory = new DeepLSchemeUrlFactory(() => new DeepLSchemeUrlInvalid(), code => new DeepLSchemePckeCode(code), error => new DeepLSchemeError(error), logger);
            var delegation = new DeepLSchemeCallDelegation(ssoLogin.Object);
            var ssoUser = new TaskCompletionSource<UserBase>();
            ssoLogin.Setup(s => s.Login(It.IsAny<ISsoLoginInput>(), default)).Returns(ssoUser.Task);
            ssoLogin.Setup(s => s.DeepLSchemeCallback(It.Is<IDeepLSchemePckeCode>(c => c.Code == "X")))
                .Callback(() => ssoUser.SetResult(new UserSso("token", false)));

            var login = loginFacade.Login(new SsoLoginInput("acme.com"), default);
            delegation.Delegate(factory.Create("deepl://app/?code="));
            Assert.False(login.IsCompleted);
            delegation.Delegate(factory.Create("deepl://app/?code=X"));
            await login;

            Assert.IsType<UserSso>(userConfiguration.Object.User);
        }

        /// <summary>
        /// A migration candidate is expected on ObserveMigrationRequest but not stored as the
        /// configured user.
        /// </summary>
        [Fact]
        public async Task AccountToMigrateIsEmittedAndNotSaved()
        {
            // ToTask subscribes at once, before the login emits, so the request is not missed.
            var migration = loginFacade.ObserveMigrationRequest.FirstAsync().ToTask();

            var user = await LoginAs(new UserToMigrateToSso("a@acme.com", "acme.com"));

            Assert.Same(user, await migration);
            Assert.IsType<UserNone>(userConfiguration.Object.User);
        }

        /// <summary>
        /// Initialize is expected to restore a stored user only when its KeepLogin is true,
        /// although the service would accept it either way.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task InitializeLogsInOnlyAKeptUser(bool keepLogin)
        {
            var user = new UserOrdinary("a@b.c", "token", keepLogin);
            userConfiguration.Object.User = user;
            accountService.Setup(s => s.Login(user, default)).ReturnsAsync(user);

            await loginFacade.Initialize();

            Assert.Equal(keepLogin, loginFacade.CurrentUser == user);
        }

        #endregion

        #region Session

        /// <summary>
        /// On the first wake-up, Renew swaps token old for new and the renewed user is stored. On
        /// the second, Renew of the renewed user gives null, which is expected to show the login
        /// page and reset to UserNone.
        /// </summary>
        [Fact]
        public async Task WakeUpRenewsTheSessionAndAFailedRenewalLogsOut()
        {
            var user = await LoginAs(new UserOrdinary("a@b.c", "old", false));
            var renewed = new UserOrdinary("a@b.c", "new", false);
            accountService.Setup(s => s.Renew(user, It.IsAny<CancellationToken>())).ReturnsAsync(renewed);
            accountService.Setup(s => s.Renew(renewed, It.IsAny<CancellationToken>())).ReturnsAsync((UserBase?)null);

            // ObserveToken gives late subscribers the current token, as the first test shows, so
            // the filter skips "old".
            var token = loginFacade.ObserveToken.FirstAsync(t => t == "new").ToTask();
            wakeUps.OnNext(Unit.Default);
            // Renewal runs asynchronously; the timeout turns a hang into a TimeoutException.
            await token.WaitAsync(TimeSpan.FromSeconds(15));
            Assert.Same(renewed, userConfiguration.Object.User);

            var loginRequest = displayLoginRequest.ObserveDisplayLoginViewRequest.FirstAsync().ToTask();
            wakeUps.OnNext(Unit.Default);
            await loginRequest.WaitAsync(TimeSpan.FromSeconds(15));
            Assert.IsType<UserNone>(userConfiguration.Object.User);
        }

        /// <summary>
        /// Logout is expected to call the service with the user and the user-triggered flag, and to
        /// reach UserNone even when that call throws, surfacing a LoginException.
        /// </summary>
        [Fact]
        public async Task LogoutEndsInUserNoneEvenWhenTheServiceFails()
        {
            var user = await LoginAs(new UserOrdinary("a@b.c", "token", false));
            await loginFacade.Logout(isUserTriggered: true);
            accountService.Verify(s => s.Logout(user, true, CancellationToken.None));
            Assert.IsType<UserNone>(userConfiguration.Object.User);

            user = await LoginAs(user);
            accountService.Setup(s => s.Logout(user, true, CancellationToken.None)).ThrowsAsync(new InvalidOperationException());
            await Assert.ThrowsAsync<LoginException>(() => loginFacade.Logout(isUserTriggered: true));
            Assert.IsType<UserNone>(loginFacade.CurrentUser);
        }

        [Fact]
        public async Task LoginPageIsTheOneOfTheLastLogin()
        {
            accountService.Setup(s => s.Login(It.IsAny<UserLogin>(), default)).ReturnsAsync(new UserOrdinary("a@b.c", "token", false));
            await loginFacade.Login(new UserLogin("a@b.c", "x", false), default);
            await loginFacade.LogoutAndShowLogin();

            ssoLogin.Setup(s => s.Login(It.IsAny<ISsoLoginInput>(), default)).ReturnsAsync(new UserSso("token", false));
            await loginFacade.Login(new SsoLoginInput("acme.com"), default);
            await loginFacade.LogoutAndShowLogin();

            Assert.Equal(new[] { "UsernamePassword expired a@b.c ", "Sso expired  acme.com" },
                loginRequests.Select(r => $"{r.LoginPage} {r.Message} {r.EMail} {r.Domain}"));
        }

        /// <summary>
        /// A logged-in status changes nothing. Logged out with reason userRequestsLogout is
        /// expected to log out silently, and any other reason, here expired, to log out and ask for
        /// the login page once. Each two-second delay gives the asynchronous handling time to
        /// finish.
        /// </summary>
        [Fact]
        public async Task SessionStatusLogsOutAndOnlyAnotherReasonAsksForTheLoginPage()
        {
            var sessionLogoutObserver = new SessionLogoutObserver(loginFacade, disposables, logger);
            var user = await LoginAs(new UserOrdinary("a@b.c", "token", false));

            sessionLogoutObserver.CheckLoginStatus(true, "");
            await Task.Delay(2000);
            Assert.Same(user, loginFacade.CurrentUser);

            sessionLogoutObserver.CheckLoginStatus(false, "userRequestsLogout");
            await Task.Delay(2000);
            Assert.IsType<UserNone>(loginFacade.CurrentUser);
            Assert.Empty(loginRequests);

            await LoginAs(user);
            sessionLogoutObserver.CheckLoginStatus(false, "expired");
            await Task.Delay(2000);
            Assert.IsType<UserNone>(loginFacade.CurrentUser);
            Assert.Single(loginRequests);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Any password login returns user. Each call replaces the previous setup, since Moq uses
        /// the latest matching one, and the generic type keeps the caller's concrete type.
        /// </summary>
        private async Task<T> LoginAs<T>(T user)
            where T : UserBase
        {
            accountService.Setup(s => s.Login(It.IsAny<UserLogin>(), default)).ReturnsAsync(user);
            await loginFacade.Login(new UserLogin("a@b.c", "x", false), default);
            return user;
        }

        #endregion

        #region Fields

        private readonly Mock<IAccountService> accountService = new Mock<IAccountService>();
        private readonly Mock<ISsoLogin> ssoLogin = new Mock<ISsoLogin>();
        private readonly Mock<IUserConfigurationHandling> userConfiguration = new Mock<IUserConfigurationHandling>();
        private readonly Subject<Unit> wakeUps = new Subject<Unit>();
        private readonly ILogger logger = Mock.Of<ILogger>();
        /// <summary>
        /// Passed to the facade and observed by the constructor, so the login-page requests the
        /// facade raises land in loginRequests.
        /// </summary>
        private readonly ObserveDisplayLoginRequest displayLoginRequest = new ObserveDisplayLoginRequest();
        private readonly CompositeDisposable disposables = new CompositeDisposable();
        private readonly List<DisplayLoginRequest> loginRequests = new List<DisplayLoginRequest>();
        private readonly LoginFacade loginFacade;

        #endregion
    }
}
