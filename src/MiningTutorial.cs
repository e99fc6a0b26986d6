/*
 * Invokes onTutorialComplete after the tutorial blocks have been destroyed, and invokes each
 * block's own onBlockDestroyed event as that block goes. Start attaches a destroy forwarder to
 * each block, turns each into a future, and sequences them into one subscription. OnDestroy
 * disposes that subscription. Enabling and disabling add and remove the instance in the shared
 * static tracker.
 */
using System;
using AdvancedInspector;
using Assets.modules.code_events.Events;
using com.tinylabproductions.TLPLib.Components.dispose;
using com.tinylabproductions.TLPLib.Components.Forwarders;
using com.tinylabproductions.TLPLib.Components.Interfaces;
using com.tinylabproductions.TLPLib.Concurrent;
using com.tinylabproductions.TLPLib.Data;
using com.tinylabproductions.TLPLib.Extensions;
using com.tinylabproductions.TLPLib.Functional;
using com.tinylabproductions.TLPLib.Reactive;
using com.tinylabproductions.TLPLib.unity_serialization;
using com.tinylabproductions.TLPLib.validations;
using com.tinylabproductions.TLPLib.Utilities;
using JetBrains.Annotations;
using UnityEngine;

namespace Code.Blocks {
  public class MiningTutorial : MonoBehaviour, IMB_Start, IMB_OnDestroy, IMB_OnEnable, IMB_OnDisable {
    /// <summary>
    /// Both the game object and this component must be active.
    /// </summary>
    public bool isEnabled { get { return gameObject.activeSelf && enabled; } }

    [SerializeField, NotNull] TutorialBlocks _tutorialBlocks;
    public TutorialBlocks tutorialBlocks { get { return _tutorialBlocks; } }

    [SerializeField, NotNull, CreateDerived] CodeEvent[] onTutorialComplete;
    public static readonly ActiveInstanceTracker<MiningTutorial> instances = new ActiveInstanceTracker<MiningTutorial>();

    public void Start() {
      subscription = _tutorialBlocks.blocksWithEvents.map(te => {
        var forwarder = te.blockInScene.gameObject.EnsureComponent<OnDestroyForwarder>();
        // The subscription is tied to this object's lifetime, so block events stop reaching it
        // once it is destroyed.
        forwarder.onEvent.subscribe(gameObject.asDisposableTracker(), _ => te.onBlockDestroyed.invoke());
        return forwarder.onEvent.toFuture();
      })
      .sequence().onCompleteCancellable(_ => onTutorialComplete.invoke());
    }

    public void OnDestroy() { subscription.Dispose(); }
    public void OnEnable() { instances.onEnable(this); }
    public void OnDisable() { instances.onDisable(this); }

    /// <summary>
    /// Starts as an empty disposable so OnDestroy can dispose it even if Start never ran.
    /// </summary>
    IDisposable subscription = F.emptyDisposable;

    public void destroyTutorial() {
      // Deactivating triggers OnDisable, which removes this instance from instances.
      gameObject.SetActive(false);
    }
  }

  [Serializable]
  public class UnityOptionMiningTutorial : UnityOption<MiningTutorial> { }
}
