/*
 * Signals each wake from sleep; the facade tests expect a session renewal then.
 */
using System;
using System.Reactive;

namespace DeepL.Models.SleepMode
{
    public interface ISleepMode
    {
        IObservable<Unit> ObserveWakeUp { get; }
    }
}
