// Stand-in for the Unity engine: the members the scripts, example and tests call; nothing is simulated.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
  public class SerializeField : Attribute { }

  public class Object {
    internal const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Unity defers destruction to the end of the frame and then removes the object; this stub
    /// sends OnDisable and OnDestroy at once and leaves the object and its components in place.
    /// </summary>
    public static void Destroy(GameObject obj) {
      if (obj.activeSelf) obj.SendMessage("OnDisable");
      obj.SendMessage("OnDestroy");
    }

    // Sets a serialized field the way loading a scene does.
    public static void setSerialized(object obj, string field, object value) {
      obj.GetType().GetField(field, all).SetValue(obj, value);
    }
  }

  public class GameObject : Object {
    readonly List<Component> components = new List<Component>();
    bool _activeSelf = true;
    public bool activeSelf { get { return _activeSelf; } }
    public GameObject gameObject { get { return this; } }
    public readonly Transform transform;
    public GameObject() { transform = AddComponent<Transform>(); }

    public T AddComponent<T>() where T : Component, new() {
      var c = new T { gameObject = this };
      components.Add(c);
      if (activeSelf) send(c, "OnEnable", null);
      return c;
    }

    public T GetComponent<T>() where T : Component {
      foreach (var c in components) if (c is T) return (T) c;
      return null;
    }

    public void SetActive(bool value) {
      if (value == _activeSelf) return;
      _activeSelf = value;
      SendMessage(value ? "OnEnable" : "OnDisable");
    }

    /// <summary>
    /// A message no component defines is skipped silently here, while Unity by default logs an
    /// error.
    /// </summary>
    public void SendMessage(string name, object arg = null) {
      foreach (var c in components.ToArray()) send(c, name, arg);
    }

    static void send(Component c, string name, object arg) {
      var m = c.GetType().GetMethod(name, all);
      if (m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
    }
  }

  public class Component : Object {
    public GameObject gameObject;
    public Transform transform { get { return gameObject.transform; } }
  }

  public class MonoBehaviour : Component { public bool enabled = true; }
  /// <summary>
  /// Assigning up here only stores the vector, while Unity's Transform rotates to match it.
  /// </summary>
  public class Transform : Component { public Vector3 up = Vector3.up; }

  public class Rigidbody2D : Component {
    public Vector2 velocity, force;
    public float torque;
    public void AddForce(Vector2 f) { force = new Vector2(force.x + f.x, force.y + f.y); }
    public void AddTorque(float t) { torque += t; }
  }

  public class Collider2D : Component { }
  public class Collision2D { public ContactPoint2D[] contacts; }
  public struct ContactPoint2D { public Vector2 normal; }

  public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero { get { return new Vector2(); } }
    public static implicit operator Vector3(Vector2 v) { return new Vector3 { x = v.x, y = v.y }; }
  }

  public struct Vector3 {
    public float x, y, z;
    public static Vector3 up { get { return new Vector3 { y = 1 }; } }
    public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
  }

  public static class Mathf { public static float Sign(float f) { return f >= 0 ? 1 : -1; } }

  public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color LerpUnclamped(Color x, Color y, float t) {
      return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
    }
  }

  public class Light : Component { public Color color; public float intensity; }

  public class Material { public Color color; }
  public class Renderer : Component { public Material material = new Material(); }
  public class SpriteRenderer : Renderer { public Color color; }

  public static class RenderSettings { public static Color fogColor; public static float fogDensity; }
}

namespace UnityEngine.UI {
  public class Text : Component { public Color color; }
}
