// Stand-in for UniRx's Observable.EveryUpdate: emits the frame count once a stand-in host frame;
// Where hands on to System.Reactive, whose Subscribe the scripts call.
using System;
using System.Reactive.Subjects;
using UnityEngine;

namespace UniRx
{
    public static class Observable
    {
        private static Subject<long> s_EveryUpdate;
        private static Dispatcher s_Dispatcher;

        private class Dispatcher : MonoBehaviour
        {
            private void Update()
            {
                s_EveryUpdate.OnNext(Time.frameCount);
            }
        }

        public static IObservable<long> EveryUpdate()
        {
            if (!s_Dispatcher)
            {
                s_EveryUpdate = new Subject<long>();
                s_Dispatcher = new GameObject("MainThreadDispatcher").AddComponent<Dispatcher>();
            }
            return s_EveryUpdate;
        }
    }

    public static class ObservableExtensions
    {
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return System.Reactive.Linq.Observable.Where(source, predicate);
        }
    }
}
