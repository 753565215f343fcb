/*
 * Stream of requests to show the login view.
 */
using System;

namespace DeepL.Models.Account
{
    public interface IObserveDisplayLoginRequest
    {
        IObservable<DisplayLoginRequest> ObserveDisplayLoginViewRequest { get; }
    }
}
