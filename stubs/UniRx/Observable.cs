// Stand-in for UniRx's Observable.Timer and its extensions (ObservableExtensions.Subscribe,
// UnityUIComponentExtensions.SubscribeToText). Timers are System.Reactive timers on a virtual-time
// scheduler that each UnityEngine.Engine.FrameTick advances by Time.deltaTime, so they fire on the
// host's clock; disposing the subscription cancels them.
using System;
using System.Reactive.Concurrency;
using UnityEngine;
using UnityEngine.UI;

namespace UniRx
{
    public static class Observable
    {
        static HistoricalScheduler clock;

        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            if (clock == null)
            {
                clock = new HistoricalScheduler();
                Engine.FrameTick += () => clock.AdvanceBy(TimeSpan.FromTicks((long)Math.Round(Time.deltaTime * (double)TimeSpan.TicksPerSecond)));
            }
            return System.Reactive.Linq.Observable.Timer(dueTime, clock);
        }
    }

    public static class ObservableExtensions
    {
        // Taken over System.ObservableExtensions.Subscribe where a file imports both namespaces,
        // being the closer match for a ReactiveProperty.
        public static IDisposable Subscribe<T>(this ReactiveProperty<T> source, Action<T> onNext)
        {
            return System.ObservableExtensions.Subscribe(source, onNext);
        }
    }

    public static class UnityUIComponentExtensions
    {
        public static IDisposable SubscribeToText<T>(this IObservable<T> source, Text text)
        {
            return System.ObservableExtensions.Subscribe(source, x => text.text = x.ToString());
        }
    }
}
