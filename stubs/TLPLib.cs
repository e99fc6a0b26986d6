// Replacement for the TLPLib library, written from this game's calls, on System.Reactive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using com.tinylabproductions.TLPLib.Functional;
using com.tinylabproductions.TLPLib.Utilities;
using UnityEngine;

namespace com.tinylabproductions.TLPLib.Functional {
  public struct Unit { }

  public struct Option<A> {
    readonly bool isSome;
    readonly A value;
    public Option(A value) { isSome = true; this.value = value; }
    public A getOrElse(A orElse) { return isSome ? value : orElse; }
  }

  public static class F {
    public static readonly Unit unit;
    public static readonly IDisposable emptyDisposable = Disposable.Empty;
    public static A[] emptyArray<A>() { return new A[0]; }
    public static Option<A> some<A>(A value) { return new Option<A>(value); }
    public static Option<A> none<A>() { return new Option<A>(); }
  }
}

namespace com.tinylabproductions.TLPLib.Reactive {
  public interface IRxVal<A> : IObservable<A> { A value { get; } }
  public interface IRxRef<A> : IRxVal<A> { new A value { get; set; } }

  public class RxRef<A> : IRxRef<A> {
    readonly BehaviorSubject<A> subject;
    public RxRef(A initial = default(A)) { subject = new BehaviorSubject<A>(initial); }
    public A value { get { return subject.Value; } set { subject.OnNext(value); } }
    public IDisposable Subscribe(IObserver<A> observer) { return subject.Subscribe(observer); }
  }

  public static class RxExts {
    public static void subscribe<A>(this IObservable<A> observable, CompositeDisposable tracker, Action<A> onEvent) {
      tracker.Add(observable.Subscribe(onEvent));
    }

    public static IRxVal<A> toRxVal<A>(this IObservable<A> observable, A initial) {
      var rx = new RxRef<A>(initial);
      observable.Subscribe(a => rx.value = a);
      return rx;
    }
  }
}

namespace com.tinylabproductions.TLPLib.Concurrent {
  public static class FutureExts {
    public static IObservable<A> toFuture<A>(this IObservable<A> observable) {
      var future = new AsyncSubject<A>();
      observable.Take(1).Subscribe(future);
      return future;
    }

    public static IObservable<IList<A>> sequence<A>(this IEnumerable<IObservable<A>> futures) {
      return futures.Zip();
    }

    public static IDisposable onCompleteCancellable<A>(this IObservable<A> future, Action<A> onComplete) {
      return future.Subscribe(onComplete);
    }
  }
}

namespace com.tinylabproductions.TLPLib.Extensions {
  public static class ArrayExts {
    public static B[] map<A, B>(this A[] array, Func<A, B> mapper) { return array.Select(mapper).ToArray(); }
  }
}

namespace com.tinylabproductions.TLPLib.Utilities {
  public static class GameObjectExts {
    public static A EnsureComponent<A>(this GameObject go) where A : Component, new() {
      return go.GetComponent<A>() ?? go.AddComponent<A>();
    }
  }
}

namespace com.tinylabproductions.TLPLib.Data {
  public class ActiveInstanceTracker<A> {
    readonly List<A> _active = new List<A>();
    public IEnumerable<A> active { get { return _active; } }
    public void onEnable(A instance) { _active.Add(instance); }
    public void onDisable(A instance) { _active.Remove(instance); }
  }
}

namespace com.tinylabproductions.TLPLib.Components.Interfaces {
  public interface IMB_Start { void Start(); }
  public interface IMB_OnEnable { void OnEnable(); }
  public interface IMB_OnDisable { void OnDisable(); }
  public interface IMB_OnDestroy { void OnDestroy(); }
  public interface IMB_OnCollisionEnter2D { void OnCollisionEnter2D(Collision2D collision); }
}

namespace com.tinylabproductions.TLPLib.Components.dispose {
  public class GameObjectDisposeTracker : MonoBehaviour {
    public readonly CompositeDisposable tracker = new CompositeDisposable();
    void OnDestroy() { tracker.Dispose(); }
  }

  public static class DisposeExts {
    public static CompositeDisposable asDisposableTracker(this GameObject go) {
      return go.EnsureComponent<GameObjectDisposeTracker>().tracker;
    }
  }
}

namespace com.tinylabproductions.TLPLib.Components.Forwarders {
  public class OnDestroyForwarder : MonoBehaviour {
    readonly Subject<Unit> subject = new Subject<Unit>();
    public IObservable<Unit> onEvent { get { return subject; } }
    void OnDestroy() { subject.OnNext(F.unit); }
  }
}

namespace com.tinylabproductions.TLPLib.unity_serialization {
  [Serializable]
  public class UnityOption<A> { }
}

namespace com.tinylabproductions.TLPLib.validations {
  public class NonEmptyAttribute : Attribute { }
}

namespace com.tinylabproductions.TLPLib.Tween.fun_tween {
  public delegate void TweenMutator<A, T>(A value, T target, bool isRelative);

  public static class Eases { public static readonly Func<float, float> linear = t => t; }

  public class Tween<A> {
    public Func<float, A> valueAt;
    public bool isRelative;

    public class Ops {
      public Func<A, A, float, A> lerp;
      public Tween<A> tween(A start, A end, bool isRelative, Func<float, float> ease, float duration) {
        return new Tween<A> { isRelative = isRelative, valueAt = t => lerp(start, end, ease(duration > 0 ? Math.Min(1, t / duration) : 1)) };
      }
    }
  }

  public static class TweenOps {
    public static readonly Tween<float>.Ops float_ = new Tween<float>.Ops { lerp = (a, b, t) => a + (b - a) * t };
    public static readonly Tween<Color>.Ops color = new Tween<Color>.Ops { lerp = Color.LerpUnclamped };
  }

  public static class TweenMutators {
    public static readonly TweenMutator<Color, Light> lightColor = (v, t, r) => t.color = v;
    public static readonly TweenMutator<float, Light> lightIntensity = (v, t, r) => t.intensity = v;
    public static readonly TweenMutator<Color, SpriteRenderer> spriteRendererColor = (v, t, r) => t.color = v;
    public static readonly TweenMutator<Color, Renderer> rendererTint = (v, t, r) => t.material.color = v;
    public static readonly TweenMutator<Color, UnityEngine.UI.Text> textColor = (v, t, r) => t.color = v;
    public static readonly TweenMutator<Color, Unit> globalFogColor = (v, t, r) => RenderSettings.fogColor = v;
    public static readonly TweenMutator<float, Unit> globalFogDensity = (v, t, r) => RenderSettings.fogDensity = v;
  }

  public class TweenTimelineElement {
    readonly Action<float> apply;
    public TweenTimelineElement(Action<float> apply) { this.apply = apply; }
    public void setTimePassed(float timePassed) { apply(timePassed); }
  }

  public static class Tweener {
    public static TweenTimelineElement a<A, T>(Tween<A> tween, T target, TweenMutator<A, T> mutator) {
      return new TweenTimelineElement(timePassed => mutator(tween.valueAt(timePassed), target, tween.isRelative));
    }
  }
}
