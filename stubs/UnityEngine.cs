// Stand-in for the Unity engine (UnityEngine), which can't run here: only the members that the
// plugin uses, and Engine.Frame, which plays the engine's frame. What a player would hear is printed.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
  public class Object
  {
    internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public string name;

    /// <summary>
    /// Unity lets an object stand for "it exists" in a condition.
    /// </summary>
    public static implicit operator bool(Object exists) => exists is not null;

    /// <summary>
    /// Copies as Unity does: the copy's arrays are its own, and a GameObject's copy gets copies of
    /// its components.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object => (T)original.Copy();

    internal virtual Object Copy()
    {
      Object copy = (Object)MemberwiseClone();
      foreach (FieldInfo field in GetType().GetFields(AnyInstance))
      {
        if (field.GetValue(copy) is Array array)
        {
          field.SetValue(copy, array.Clone());
        }
      }
      return copy;
    }
  }

  public class ScriptableObject : Object
  {
  }

  public class GameObject : Object
  {
    /// <summary>
    /// The objects in the scene, whose behaviours run each frame; a bundle's prefabs are not among them.
    /// </summary>
    internal static readonly List<GameObject> scene = new();
    internal readonly List<Component> components = new();

    public GameObject()
    {
      scene.Add(this);
      AddComponent(typeof(Transform));
    }

    public Transform transform => GetComponent<Transform>();

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    /// <summary>
    /// Runs the new component's Awake, as the engine does; that is how BepInEx starts a plugin.
    /// </summary>
    internal Component AddComponent(Type type)
    {
      Component component = (Component)Activator.CreateInstance(type);
      component.gameObject = this;
      components.Add(component);
      component.Send("Awake");
      return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    internal override Object Copy()
    {
      GameObject copy = new() { name = name };
      copy.components.Clear();
      foreach (Component component in components)
      {
        Component part = (Component)component.Copy();
        part.gameObject = copy;
        copy.components.Add(part);
      }
      return copy;
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>
    /// Calls the component's own method of that name, public or private, where it has one, as the
    /// engine calls Awake, Start and Update.
    /// </summary>
    internal void Send(string method) => GetType().GetMethod(method, AnyInstance)?.Invoke(this, null);
  }

  public class Behaviour : Component
  {
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour
  {
    internal bool started;

    /// <summary>
    /// Runs the named IEnumerator method to its first yield; Engine.Frame moves it on after that.
    /// </summary>
    public void StartCoroutine(string methodName)
    {
      IEnumerator routine = (IEnumerator)GetType().GetMethod(methodName, AnyInstance).Invoke(this, null);
      if (routine.MoveNext())
      {
        Engine.coroutines.Add(routine);
      }
    }
  }

  /// <summary>
  /// The engine's frame, which the host runs: Start once, then Update, on each enabled MonoBehaviour
  /// in the scene, then each running coroutine moves on one step.
  /// </summary>
  public static class Engine
  {
    internal static readonly List<IEnumerator> coroutines = new();

    public static void Frame()
    {
      List<MonoBehaviour> behaviours = GameObject.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
      foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled && !b.started))
      {
        behaviour.started = true;
        behaviour.Send("Start");
      }
      foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled))
      {
        behaviour.Send("Update");
      }
      foreach (IEnumerator routine in coroutines.ToList())
      {
        if (!routine.MoveNext())
        {
          coroutines.Remove(routine);
        }
      }
    }
  }

  public class Transform : Component
  {
    public Vector3 position;
    public Vector3 forward = new(0, 0, 1);
    public Vector3 right = new(1, 0, 0);
  }

  public class Camera : Behaviour
  {
  }

  public class AudioClip : Object
  {
  }

  public class AudioSource : Behaviour
  {
    public AudioClip clip;
    private float currentPitch = 1;
    private float currentVolume = 1;

    public bool isPlaying { get; private set; }

    public float pitch
    {
      get => currentPitch;
      set
      {
        if (isPlaying && value != currentPitch)
        {
          Console.WriteLine($"{clip.name} pitch {value:0.00}");
        }
        currentPitch = value;
      }
    }

    /// <summary>
    /// Held between 0 and 1, as Unity holds it.
    /// </summary>
    public float volume
    {
      get => currentVolume;
      set
      {
        value = Math.Clamp(value, 0, 1);
        if (value != currentVolume)
        {
          Console.WriteLine($"{clip.name} volume {value:0.00}");
        }
        currentVolume = value;
      }
    }

    public void Play()
    {
      isPlaying = true;
      Console.WriteLine($"play {clip.name} at pitch {pitch:0.00}");
    }

    public void PlayOneShot(AudioClip oneShot) => Console.WriteLine($"one-shot {oneShot.name} at pitch {pitch:0.00}");

    public void Stop()
    {
      isPlaying = false;
      Console.WriteLine($"stop {clip.name}");
    }
  }

  public struct Vector3
  {
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z)
    {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    private float magnitude => MathF.Sqrt(x * x + y * y + z * z);

    public Vector3 normalized
    {
      get
      {
        Vector3 unit = this;
        unit.Normalize();
        return unit;
      }
    }

    /// <summary>
    /// A vector too short to have a direction becomes zero, as in Unity.
    /// </summary>
    public void Normalize()
    {
      float length = magnitude;
      this = length > 1e-5f ? new Vector3(x / length, y / length, z / length) : default;
    }

    /// <summary>
    /// The angle in degrees from one vector to the other, negative where their cross product points
    /// away from the axis (Unity's left-handed cross product).
    /// </summary>
    public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis)
    {
      float lengths = from.magnitude * to.magnitude;
      if (lengths < 1e-15f)
      {
        return 0;
      }
      float angle = MathF.Acos(Math.Clamp(Dot(from, to) / lengths, -1, 1)) * 180 / MathF.PI;
      Vector3 cross = new(from.y * to.z - from.z * to.y, from.z * to.x - from.x * to.z, from.x * to.y - from.y * to.x);
      return Dot(cross, axis) < 0 ? -angle : angle;
    }

    private static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
  }

  public static class Mathf
  {
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
  }

  public static class Time
  {
    /// <summary>
    /// Every frame here lasts 1/60 s.
    /// </summary>
    public static float deltaTime => 1f / 60;
  }
}
