// Stand-in for the Unity engine: just enough to build and run the scripts frame by frame.
global using Vector2 = UnityEngine.Vector3;
using System.Collections;
using System.Reflection;

namespace UnityEngine.Events { }
namespace UnityEngine
{
public class HideInInspector : Attribute { }
public enum ForceMode2D { Impulse }
public class Material { }
public class Collider2D : Component { }
public class MeshRenderer : Component { public Material material; }
public struct LayerMask { public int value; }
/// <summary>
/// Fixed at 0.125 s per step here, whereas Unity measures each frame.
/// </summary>
public static class Time { public static float deltaTime = 0.125f; }
public record struct Keyframe(float time, float value);
public record struct Vector3(float x, float y, float z = 0)
{
	public static Vector3 right => new(1, 0);
	public static Vector3 operator -(Vector3 v) => v * -1;
	public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
}
public class AnimationCurve(params Keyframe[] keys)
{
	public float Evaluate(float time)
	{
		var b = keys.FirstOrDefault(k => k.time >= time, keys[^1]);
		var a = keys.LastOrDefault(k => k.time < time, b);
		// Interpolates linearly between keys, whereas Unity blends them with tangents.
		return a == b ? b.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
	}
}
public class Transform
{
	public Vector3 localPosition, localScale = new(1, 1, 1);
	public Vector3 position => localPosition;
}
public class GameObject
{
	public string name;
	public int layer;
	public Transform transform = new();

	public T AddComponent<T>() where T : Component, new()
	{
		var component = new T { gameObject = this };
		Engine.components.Add(component);
		component.Call("Awake");
		return component;
	}
}
public class Component
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => Engine.components.Where(c => c.gameObject == gameObject).OfType<T>().FirstOrDefault();
	internal object Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
}
public class Rigidbody2D : Component
{
	public Vector2 velocity;
	public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new(velocity.x + force.x, velocity.y + force.y);
}
public class MonoBehaviour : Component
{
	/// <summary>
	/// The value argument is ignored here; Unity passes it to the named coroutine.
	/// </summary>
	public void StartCoroutine(string methodName, object value = null)
	{
		var routine = (IEnumerator)Call(methodName);
		if (routine.MoveNext()) Engine.routines.Add((this, methodName, routine));
	}

	public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
}
public static class Physics2D
{
	/// <summary>
	/// The angle is ignored and each collider's size comes from its transform scale, unlike Unity.
	/// </summary>
	public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, LayerMask layerMask) =>
		Engine.components.OfType<Collider2D>().FirstOrDefault(c => (layerMask.value >> c.gameObject.layer & 1) == 1
			&& Math.Abs(c.transform.position.x - point.x) * 2 < size.x + c.transform.localScale.x
			&& Math.Abs(c.transform.position.y - point.y) * 2 < size.y + c.transform.localScale.y);
}
public static class Engine
{
	public static List<Component> components = new();
	public static List<(MonoBehaviour owner, string name, IEnumerator routine)> routines = new();

	public static void Step(int frames = 1)
	{
		for (; frames > 0; frames--)
		{
			components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call("Update"));
			routines.RemoveAll(r => !r.routine.MoveNext());
		}
	}
}
}
