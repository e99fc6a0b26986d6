// Plays the engine's part: builds a scene's objects, sends them the engine's messages and prints.
using System;
using System.Linq;
using Assets.modules.code_events.Events;
using Code.Blocks;
using com.tinylabproductions.TLPLib.Functional;
using UnityEngine;
using static UnityEngine.Object;

// Wheel, top and bottom stand for other colliders of the car; each is its own GameObject, so a
// message sent to it reaches only its component.
GameObject car = new GameObject(), wheel = new GameObject(), top = new GameObject(), bottom = new GameObject();
var body = car.AddComponent<Rigidbody2D>();
var jump = car.AddComponent<MinecraftCarJump>();
setSerialized(jump, "body", body);
setSerialized(jump, "jumpForce", 1000f);
setSerialized(jump, "references", new[] { wheel.AddComponent<CarJumpColliderReference>() });
setSerialized(jump, "_topFloaters", new[] { top.AddComponent<WaterFloatBoat>() });
setSerialized(jump, "_bottomFloaters", new[] { bottom.AddComponent<WaterFloatBoat>() });
car.SendMessage("Start");
// Its one normal points straight up, a dot product of 1 with up, above the 0.5 that counts as
// ground.
var ground = new Collision2D { contacts = new[] { new ContactPoint2D { normal = new Vector2(0, 1) } } };

// Reads and then zeroes force and torque, because the stub's AddForce and AddTorque only add, so
// each line shows what followed the last print.
void print(string what) {
  Console.WriteLine($"car: {what}: force {body.force.y}, torque {body.torque}");
  body.force = Vector2.zero;
  body.torque = 0;
}

car.SendMessage("OnCollisionEnter2D", ground);
// Two toggles stand for one press and release, the same pair the tests call press().
car.SendMessage("toggleJump");
car.SendMessage("toggleJump");
print("jump on the ground");
// Points the car's up mostly downward, so the next jump is made upside down.
car.transform.up = new Vector3 { x = .5f, y = -.8f };
bottom.SendMessage("OnTriggerEnter2D");
wheel.SendMessage("OnCollisionEnter2D", ground);
car.SendMessage("toggleJump");
print("jump held upside down, bottom in water");
top.SendMessage("OnTriggerEnter2D");
car.SendMessage("FixedUpdate");
print("roof in water");
top.SendMessage("OnTriggerExit2D");
car.SendMessage("FixedUpdate");
print("roof out of water");

// Wraps one CodeEvent that prints the line, in an array because the tutorial's event fields hold
// arrays.
CodeEvent[] codeEvent(string line) {
  var e = new GameObject().AddComponent<CodeEvent>();
  e.onInvoke += () => Console.WriteLine("tutorial: " + line);
  return new[] { e };
}
var blocks = new GameObject().AddComponent<TutorialBlocks>();
blocks.blocksWithEvents = new[] { 1, 2 }.Select(i => new TutorialBlocks.BlockWithEvents { blockInScene = new GameObject(), onBlockDestroyed = codeEvent($"block {i} destroyed") }).ToArray();
var tutorial = new GameObject().AddComponent<MiningTutorial>();
setSerialized(tutorial, "_tutorialBlocks", blocks);
setSerialized(tutorial, "onTutorialComplete", codeEvent("complete"));
tutorial.gameObject.SendMessage("Start");
// The stub's Destroy sends OnDisable and OnDestroy at once, so each block is fully handled before
// the next.
foreach (var block in blocks.blocksWithEvents) Destroy(block.blockInScene);

var light = new GameObject().AddComponent<Light>();
var bindings = new UnityTweenerBinding[] { new GameObject().AddComponent<UnityTweenerLightIntesity>(), new GameObject().AddComponent<UnityTweenerLightColor>() };
setSerialized(bindings[0], "endValue", 8f);
setSerialized(bindings[1], "endValue", new Color(1, 1, 1));
foreach (var binding in bindings) setSerialized(binding, "component", light);
// First the bindings' own duration, then a 4-second override; the printed 1 is only a label for
// the none case.
foreach (var durationOverride in new[] { F.none<float>(), F.some(4f) }) {
  foreach (var binding in bindings) binding.getTweener(durationOverride).setTimePassed(.5f);
  Console.WriteLine($"tween: 0.5s of {durationOverride.getOrElse(1)}s: light intensity {light.intensity}, red {light.color.r}");
}
