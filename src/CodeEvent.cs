/*
 * A component carrying handlers: invoke runs them when any are attached and does nothing
 * otherwise, and the array extension invokes each element in array order.
 */
using System;
using UnityEngine;

namespace Assets.modules.code_events.Events {
  public class CodeEvent : MonoBehaviour {
    public event Action onInvoke;
    public void invoke() { if (onInvoke != null) onInvoke(); }
  }

  public static class CodeEventExts {
    public static void invoke(this CodeEvent[] events) {
      foreach (var e in events) e.invoke();
    }
  }
}
