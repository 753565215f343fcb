/*
 * Interactive console harness for the login flow. The arguments seed the sign-in backend's
 * accounts. Start wires a LoginFacade with session, link and console-printing subscriptions, and
 * each input line then runs one command. Run prints any failure instead of throwing, so a bad
 * command never ends the loop. The wiring variables stay null until Start runs, and restart
 * disposes every subscription before wiring anew.
 */
using System.Reactive.Disposables;
using DeepL.Models.Account;
using DeepL.Models.Account.Example;
using DeepL.SignIn;
using MrMeeseeks.ResXToViewModelGenerator;

var signIn = new SignInBackend(args.Select(a => a.Split(':')).Select(p => (p[0], p[1], p.Length > 2 ? p[2] : null)));
var logger = new ConsoleLogger();
var sleepMode = new CommandSleepMode();
var userConfiguration = new UserConfigurationInMemory();
CompositeDisposable disposables = null!;
LoginFacade loginFacade = null!;
SessionLogoutObserver sessionLogoutObserver = null!;
DeepLSchemeUrlFactory urlFactory = null!;
DeepLSchemeCallDelegation callDelegation = null!;

Task Start()
{
    disposables = new CompositeDisposable();
    var displayLoginRequest = new ObserveDisplayLoginRequest();
    // signIn serves both as the account service and as the SSO login.
    loginFacade = new LoginFacade(signIn, signIn, userConfiguration, new CurrentTextsViewModel(), () => new UserNone(), sleepMode, logger, displayLoginRequest, disposables);
    sessionLogoutObserver = new SessionLogoutObserver(loginFacade, disposables, logger);
    disposables.Add(sessionLogoutObserver);
    urlFactory = new DeepLSchemeUrlFactory(() => new DeepLSchemeUrlInvalid(), code => new DeepLSchemePckeCode(code), error => new DeepLSchemeError(error), logger);
    callDelegation = new DeepLSchemeCallDelegation(signIn);
    disposables.Add(loginFacade.ObserveUserChanges.Subscribe(u => Console.WriteLine($"user: {u.GetType().Name} {(u as UserOrdinary)?.EMail}")));
    disposables.Add(loginFacade.ObserveToken.Subscribe(t => Console.WriteLine($"token: {t}")));
    disposables.Add(loginFacade.ObserveMigrationRequest.Subscribe(m => Console.WriteLine($"migration: {m.EMail} {m.Domain}")));
    disposables.Add(displayLoginRequest.ObserveDisplayLoginViewRequest.Subscribe(r => Console.WriteLine($"login page: {r.LoginPage} | {r.Message} | {r.EMail} | {r.Domain}")));
    return loginFacade.Initialize();
}

async Task Run(Func<Task> command)
{
    try
    {
        await command();
    }
    catch (Exception e)
    {
        Console.WriteLine($"failed: {e.GetType().Name}: {e.Message} {e.InnerException?.Message} {(e as SsoException)?.ErrorCodeText}");
    }
}

// Blocks until Initialize finishes, so no command meets an uninitialized facade.
Start().Wait();
while (Console.ReadLine() is { } line)
{
    // Missing arguments throw IndexOutOfRangeException inside the chosen lambda, which Run catches
    // and prints.
    var p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    Run(p.FirstOrDefault() switch
    {
        "login" => () => loginFacade.Login(new UserLogin(p[1], p[2], p.Length > 3 && p[3] == "keep"), CancellationToken.None),
        "sso" => () =>
        {
            // Not awaited, because the SSO login waits for an "open" link; blocking here would
            // stop the loop from reading that link.
            _ = Run(() => loginFacade.Login(new SsoLoginInput(p[1]), CancellationToken.None));
            return Task.CompletedTask;
        },
        "open" => () => Task.Run(() => callDelegation.Delegate(urlFactory.Create(p[1]))),
        "status" => () => Task.Run(() => sessionLogoutObserver.CheckLoginStatus(bool.Parse(p[1]), p.Length > 2 ? p[2] : "")),
        "wake" => () => Task.Run(sleepMode.WakeUp),
        "logout" => () => loginFacade.Logout(isUserTriggered: true),
        "restart" => () =>
        {
            disposables.Dispose();
            return Start();
        },
        null => () => Task.CompletedTask,
        _ => () => throw new ArgumentException($"unknown command: {line}")
    }).Wait();
}
