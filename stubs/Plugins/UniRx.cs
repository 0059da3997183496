// Stands in for UniRx (Reactive Extensions for Unity): value observers polled on EngineLoop.OnUpdate, disposables.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public static class ObserveExtensions
    {
        /// <summary>Emits the selected value at subscribe and whenever a frame finds it changed; ends when the source Unity Object is destroyed.</summary>
        public static IObservable<TProperty> ObserveEveryValueChanged<TSource, TProperty>(this TSource source, Func<TSource, TProperty> propertySelector)
            where TSource : class
            => new EveryValueChanged<TSource, TProperty>(source, propertySelector);

        class EveryValueChanged<TSource, TProperty> : IObservable<TProperty> where TSource : class
        {
            readonly TSource source;
            readonly Func<TSource, TProperty> selector;

            public EveryValueChanged(TSource source, Func<TSource, TProperty> selector) { this.source = source; this.selector = selector; }

            public IDisposable Subscribe(IObserver<TProperty> observer)
            {
                var value = selector(source);
                observer.OnNext(value);
                var subscription = new Disposable();
                FramePoller.Add(() =>
                {
                    if (subscription.disposed) return false;
                    if (source is UnityEngine.Object o && o == null) { observer.OnCompleted(); return false; }
                    var current = selector(source);
                    if (!EqualityComparer<TProperty>.Default.Equals(current, value)) observer.OnNext(value = current);
                    return true;
                });
                return subscription;
            }
        }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) => source.Subscribe(new Observer<T>(onNext));

        class Observer<T> : IObserver<T>
        {
            readonly Action<T> onNext;
            public Observer(Action<T> onNext) { this.onNext = onNext; }
            public void OnNext(T value) => onNext(value);
            public void OnError(Exception error) => throw error;
            public void OnCompleted() { }
        }
    }

    public static class DisposableExtensions
    {
        /// <summary>Disposes the subscription when the component's GameObject is destroyed.</summary>
        public static void AddTo(this IDisposable disposable, Component gameObjectComponent)
        {
            var gameObject = gameObjectComponent.gameObject;
            // UniRx disposes at the GameObject's OnDestroy, but this stub waits for the first
            // frame poll after the destroy. It also returns nothing, where UniRx's AddTo returns
            // the disposable.
            FramePoller.Add(() =>
            {
                if (gameObject != null) return true;
                disposable.Dispose();
                return false;
            });
        }

        public static void AddTo(this IDisposable disposable, CompositeDisposable container) => container.Add(disposable);
    }

    /// <summary>
    /// Unlike UniRx's CompositeDisposable, this stub is not IDisposable and has no Dispose or
    /// Remove. So it never enters the disposed state in which UniRx's Add disposes a new item at
    /// once.
    /// </summary>
    public sealed class CompositeDisposable
    {
        readonly List<IDisposable> disposables = new List<IDisposable>();

        /// <summary>Keeps the item.</summary>
        public void Add(IDisposable item)
        {
            disposables.Add(item);
        }

        /// <summary>Disposes every item and empties the group, which stays usable.</summary>
        public void Clear()
        {
            var items = disposables.ToArray();
            disposables.Clear();
            foreach (var item in items) item.Dispose();
        }
    }

    sealed class Disposable : IDisposable
    {
        public bool disposed;
        public void Dispose() => disposed = true;
    }

    /// <summary>Runs each check once a frame until it returns false (or throws: logged, as UniRx does).</summary>
    static class FramePoller
    {
        static readonly List<Func<bool>> checks = new List<Func<bool>>();

        static FramePoller()
        {
            EngineLoop.OnUpdate += () =>
            {
                foreach (var check in checks.ToArray())
                {
                    bool keep = false;
                    try { keep = check(); }
                    catch (Exception e) { Debug.LogError(e); }
                    if (!keep) checks.Remove(check);
                }
            };
            EngineLoop.OnReset += checks.Clear;
        }

        public static void Add(Func<bool> check) => checks.Add(check);
    }
}
