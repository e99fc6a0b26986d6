using System.Linq;
using com.tinylabproductions.TLPLib.Components.Interfaces;
using UnityEngine;

namespace Code.Blocks {
  /// <summary>On another collider of the car, such as a wheel: ground contacts by the car's rule.</summary>
  public class CarJumpColliderReference : MonoBehaviour, IMB_OnCollisionEnter2D {
    public bool ableToJump;

    public void OnCollisionEnter2D(Collision2D collision) {
      ableToJump = collision.contacts.Any(contact => Vector3.Dot(contact.normal, Vector3.up) > .5);
    }
  }
}
