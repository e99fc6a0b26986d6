/*
 * Holds one global light value, a plain field that tweeners write directly.
 */
using UnityEngine;

namespace Code.Blocks {
  public class BlockLightManager : MonoBehaviour {
    public float globalLightValue;
  }
}
