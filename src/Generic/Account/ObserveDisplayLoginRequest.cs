/*
 * Relays ShowLogin calls to subscribers of the request stream. The plain Subject keeps no history,
 * so a subscriber sees only the requests made after it subscribed.
 */
using DeepL.Utilities.Logging;
using System.Reactive;
using System;
using System.Reactive.Linq;
using JetBrains.Annotations;
using System.Reactive.Subjects;

namespace DeepL.Models.Account
{
    public class ObserveDisplayLoginRequest : IRequestDisplayLogin, IObserveDisplayLoginRequest
    {
        public IObservable<DisplayLoginRequest> ObserveDisplayLoginViewRequest => displayRequests.AsObservable();

        private readonly Subject<DisplayLoginRequest> displayRequests = new Subject<DisplayLoginRequest>();

        public void ShowLogin(DisplayLoginRequest request)
        {
            displayRequests.OnNext(request);
        }
    }
}
