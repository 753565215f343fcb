/*
 * Small helpers: boolean negation for fluent chains, registering a disposable in a
 * CompositeDisposable while returning it for assignment, and mapping any observable to Unit
 * signals.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace DeepL.Utilities.Extensions
{
    public static class UtilityExtensions
    {
        public static bool Not(this bool value) => !value;

        public static T DisposeLaterBy<T>(this T disposable, CompositeDisposable compositeDisposable)
            where T : IDisposable
        {
            compositeDisposable.Add(disposable);
            return disposable;
        }

        public static IObservable<Unit> SelectUnit<T>(this IObservable<T> source) => source.Select(_ => Unit.Default);
    }
}
