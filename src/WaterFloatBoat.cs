using com.tinylabproductions.TLPLib.Reactive;
using UnityEngine;

namespace Code.Blocks {
  /// <summary>Its layer meets only water, so any trigger it is inside is water.</summary>
  public class WaterFloatBoat : MonoBehaviour {
    readonly IRxRef<bool> _inWater = new RxRef<bool>();
    public IRxVal<bool> inWater { get { return _inWater; } }

    void OnTriggerEnter2D(Collider2D other) { _inWater.value = true; }
    void OnTriggerExit2D(Collider2D other) { _inWater.value = false; }
  }
}
