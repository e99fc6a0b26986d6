/*
 * Makes a 2D rigidbody car jump each time the jump input is pressed, if its last collision came
 * from below or any referenced collider reports it can jump. When the bottom floaters are in
 * water, the jump force is scaled by the water multiplier. While jump is held, FixedUpdate pushes
 * the car upward when the top floaters are in water. After the roof has been under, it gives one
 * scaled jump once only the bottom is in water. Start builds the two water values that toggleJump
 * and FixedUpdate read.
 */
using System.Linq;
using Assets.Code.Utils;
using com.tinylabproductions.TLPLib.Components.Interfaces;
using com.tinylabproductions.TLPLib.Extensions;
using com.tinylabproductions.TLPLib.Functional;
using com.tinylabproductions.TLPLib.Reactive;
using com.tinylabproductions.TLPLib.validations;
using JetBrains.Annotations;
using UnityEngine;

namespace Code.Blocks {
  public class MinecraftCarJump : MonoBehaviour, IMB_OnCollisionEnter2D, IMB_Start {
    [SerializeField, NotNull] private Rigidbody2D body;
    [SerializeField] private float jumpForce;
    [SerializeField, NotNull] private CarJumpColliderReference[] references = F.emptyArray<CarJumpColliderReference>();
    [SerializeField, NotNull, NonEmpty] private WaterFloatBoat[] _topFloaters;
    [SerializeField, NotNull, NonEmpty] private WaterFloatBoat[] _bottomFloaters;
    [SerializeField] private float _buoyancyForce = 35;
    [SerializeField] private float _jumpForceInWaterMultiplier = .75f;
    [SerializeField] private float _keepUpwardsForce = 600;

    bool _ableToJump;

    public void OnCollisionEnter2D(Collision2D collision) {
      // A normal within 60 degrees of straight up counts: a flat floor gives 1, a wall 0. Each
      // collision overwrites the flag, so hitting a wall after landing clears it.
      _ableToJump = collision.contacts.Any(contact => Vector3.Dot(contact.normal, Vector3.up) > .5);
    }

    readonly IRxRef<bool> jumpHeld = new RxRef<bool>();

    // ReSharper disable once UnusedMember.Local
    [UsedImplicitly]
    private void toggleJump() {
      // Each call flips the held state, so presses and releases must alternate; only the press
      // goes on to jump.
      jumpHeld.value = !jumpHeld.value;
      if (!jumpHeld.value) return;

      keepUpwards();

      if (references.Any(r => r.ableToJump) || _ableToJump) {
        var force = jumpForce * (bottomInWater.value ? _jumpForceInWaterMultiplier : 1f);
        // Clearing velocity first makes the jump height the same whatever speed the car had
        // before.
        body.velocity = Vector2.zero;
        body.AddForce(new Vector2(0, force));
        // Every jump source is consumed, so another jump needs a new landing.
        foreach (var r in references) {
          r.ableToJump = false;
        }
        _ableToJump = false;
      }
    }

    void keepUpwards() {
      // A negative up.y means the car is upside down; the sign of up.x picks the torque direction
      // that rolls it back.
      if (body.transform.up.y < 0) {
        var force = Mathf.Sign(body.transform.up.x) * _keepUpwardsForce;
        body.AddTorque(force);
      }
    }

    void FixedUpdate() {
      if (jumpHeld.value) {
        if (topInWater.value) {
          body.AddForce(new Vector2(0, _buoyancyForce));
          roofWasSubmergedInWater = true;
        }
        else if (bottomInWater.value && roofWasSubmergedInWater) {
          body.velocity = Vector2.zero;
          body.AddForce(new Vector2(0, jumpForce * _jumpForceInWaterMultiplier));
          roofWasSubmergedInWater = false;
        }
      }
    }

    IRxVal<bool> topInWater, bottomInWater;
    bool roofWasSubmergedInWater;
    public void Start() {
      topInWater = _topFloaters.map(a => a.inWater).joinAll().toRxVal(false);
      bottomInWater = _bottomFloaters.map(a => a.inWater).joinAll().toRxVal(false);
    }
  }
}
