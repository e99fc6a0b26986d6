/*
 * Drives the car jump, mining tutorial and light tweener through the stub engine: each test fills
 * private fields by reflection, sends the messages the engine would, then asserts on the
 * rigidbody's summed force, torque and velocity, on the order code events fire, or on the tweened
 * value.
 */
using Assets.modules.code_events.Events;
using Code.Blocks;
using com.tinylabproductions.TLPLib.Functional;
using UnityEngine;
using Xunit;
using static UnityEngine.Object;

public class CarJumpTests {
  readonly GameObject car = new GameObject(), wheel = new GameObject(), top = new GameObject(), bottom = new GameObject();
  readonly Rigidbody2D body;

  public CarJumpTests() {
    body = car.AddComponent<Rigidbody2D>();
    var jump = car.AddComponent<MinecraftCarJump>();
    setSerialized(jump, "body", body);
    setSerialized(jump, "jumpForce", 1000f);
    setSerialized(jump, "references", new[] { wheel.AddComponent<CarJumpColliderReference>() });
    setSerialized(jump, "_topFloaters", new[] { top.AddComponent<WaterFloatBoat>() });
    setSerialized(jump, "_bottomFloaters", new[] { bottom.AddComponent<WaterFloatBoat>() });
    car.SendMessage("Start");
  }

  static void touch(GameObject collider, float normalX, float normalY) {
    collider.SendMessage("OnCollisionEnter2D", new Collision2D { contacts = new[] { new ContactPoint2D { normal = new Vector2(normalX, normalY) } } });
  }

  /// <summary>
  /// Zeroes force first, so the result is only what this press and release added.
  /// </summary>
  float press() {
    body.force = Vector2.zero;
    car.SendMessage("toggleJump");
    car.SendMessage("toggleJump");
    return body.force.y;
  }

  [Fact]
  public void jumpsOnceAfterGroundContact() {
    touch(car, 0, 1);
    touch(wheel, 0, 1);
    body.velocity = new Vector2(3, -5);
    Assert.Equal(1000, press());
    Assert.Equal(0, body.velocity.y);
    // With no new contact a second press adds nothing: one contact allows one jump.
    Assert.Equal(0, press());
  }

  [Fact]
  public void onlyTheLastContactWithin60DegreesOfUpCounts() {
    Assert.Equal(0, press());
    // The dot with up is 0.49, just under the 0.5 threshold, so just over 60 degrees from up.
    touch(wheel, .87f, .49f);
    Assert.Equal(0, press());
    touch(car, 0, 1);
    touch(car, 1, 0);
    Assert.Equal(0, press());
    // A dot of 0.51 is above 0.5, so this last contact counts and the jump gives the full 1000.
    touch(car, .86f, .51f);
    Assert.Equal(1000, press());
  }

  [Fact]
  public void upsideDownInWaterJumpIsWeakenedAndTorquesUpright() {
    car.transform.up = new Vector3 { x = -.5f, y = -.8f };
    bottom.SendMessage("OnTriggerEnter2D");
    touch(wheel, 0, 1);
    // Expects three quarters of jumpForce, 750 of 1000, and a torque of -600.
    Assert.Equal(750, press());
    Assert.Equal(-600, body.torque);
  }

  [Fact]
  public void holdingJumpSwimsUpThenRelaunchesOnce() {
    car.SendMessage("toggleJump");
    top.SendMessage("OnTriggerEnter2D");
    bottom.SendMessage("OnTriggerEnter2D");
    car.SendMessage("FixedUpdate");
    car.SendMessage("FixedUpdate");
    // Force is never reset here, so 70 sums both updates and the later 820 is that 70 plus 750
    // added once the roof is out.
    Assert.Equal(70, body.force.y);
    top.SendMessage("OnTriggerExit2D");
    body.velocity = new Vector2(0, -2);
    car.SendMessage("FixedUpdate");
    car.SendMessage("FixedUpdate");
    Assert.Equal(820, body.force.y);
    Assert.Equal(0, body.velocity.y);
  }
}

public class MiningTutorialTests {
  readonly GameObject block1 = new GameObject(), block2 = new GameObject();
  readonly MiningTutorial tutorial = new GameObject().AddComponent<MiningTutorial>();
  /// <summary>
  /// Collects fired event names in firing order, so one string checks which fired and when.
  /// </summary>
  string fired = "";

  CodeEvent[] codeEvent(string name) {
    var e = new GameObject().AddComponent<CodeEvent>();
    e.onInvoke += () => fired += name;
    return new[] { e };
  }

  public MiningTutorialTests() {
    var blocks = new GameObject().AddComponent<TutorialBlocks>();
    blocks.blocksWithEvents = new[] {
      new TutorialBlocks.BlockWithEvents { blockInScene = block1, onBlockDestroyed = codeEvent("1") },
      new TutorialBlocks.BlockWithEvents { blockInScene = block2, onBlockDestroyed = codeEvent("2") }
    };
    setSerialized(tutorial, "_tutorialBlocks", blocks);
    setSerialized(tutorial, "onTutorialComplete", codeEvent("done"));
    tutorial.gameObject.SendMessage("Start");
  }

  [Fact]
  public void completesOnceAfterEveryBlockIsDestroyed() {
    Destroy(block2);
    Assert.Equal("2", fired);
    Destroy(block1);
    // Block events fire in destruction order, 2 then 1, and done only after the last block.
    Assert.Equal("21done", fired);
  }

  [Fact]
  public void destroyedTutorialFiresNothing() {
    // Destroying the tutorial first expects its block events to stop too, not only the completion.
    Destroy(tutorial.gameObject);
    Destroy(block1);
    Destroy(block2);
    Assert.Equal("", fired);
  }

  [Fact]
  public void isAnActiveInstanceUntilDestroyTutorial() {
    // instances is static, so the asserts check only for this tutorial, not the list's size.
    Assert.Contains(tutorial, MiningTutorial.instances.active);
    tutorial.destroyTutorial();
    Assert.False(tutorial.isEnabled);
    Assert.DoesNotContain(tutorial, MiningTutorial.instances.active);
  }
}

public class TweenerBindingTests {
  [Fact]
  public void appliesLinearValueAtTimeOverOptionalDurationOverride() {
    var manager = new GameObject().AddComponent<BlockLightManager>();
    var tweener = new GameObject().AddComponent<UnityTweenerBlockLightManagerIntensity>();
    setSerialized(tweener, "component", manager);
    setSerialized(tweener, "startValue", 2f);
    setSerialized(tweener, "endValue", 10f);
    manager.globalLightValue = 5;
    tweener.getTweener(F.none<float>()).setTimePassed(.5f);
    // Fits a linear tween from 2 to 10 over 1 second: 2 + 8 × 0.5 = 6, overwriting the preset 5;
    // with the 4-second override, 2 + 8 × 0.125 = 3.
    Assert.Equal(6, manager.globalLightValue);
    tweener.getTweener(F.some(4f)).setTimePassed(.5f);
    Assert.Equal(3, manager.globalLightValue);
  }
}
