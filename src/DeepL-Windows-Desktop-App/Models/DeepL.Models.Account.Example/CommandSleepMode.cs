/*
 * Lets the console example raise sleep-mode wake-ups by hand: each WakeUp call pushes one Unit to
 * every current subscriber of ObserveWakeUp.
 */
using System.Reactive;
using System.Reactive.Subjects;
using DeepL.Models.SleepMode;

namespace DeepL.Models.Account.Example
{
    internal class CommandSleepMode : ISleepMode
    {
        #region WakeUp

        public IObservable<Unit> ObserveWakeUp => wakeUps;

        public void WakeUp() => wakeUps.OnNext(Unit.Default);

        #endregion

        #region Fields

        private readonly Subject<Unit> wakeUps = new Subject<Unit>();

        #endregion
    }
}
