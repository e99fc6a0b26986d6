/*
 * Merges any number of observables into one that emits every item from each as it arrives.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;

namespace Assets.Code.Utils {
  public static class ObservableExts {
    public static IObservable<A> joinAll<A>(this IEnumerable<IObservable<A>> observables) {
      return observables.Merge();
    }
  }
}
