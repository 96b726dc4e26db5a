// Stand-in for the Unity engine: only the members the game's scripts and the example's host part call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +( Vector3 a, Vector3 b ) => new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
		public float magnitude => MathF.Sqrt( x * x + y * y + z * z );
	}
	public struct Color {
		public float r, g, b, a;
		public Color( float r, float g, float b ) { this.r = r; this.g = g; this.b = b; a = 1f; }
	}
	public class Material { public Color color; }
	public static class Mathf {
		public static float Clamp( float v, float min, float max ) => Math.Min( Math.Max( v, min ), max );
		public static float Lerp( float a, float b, float t ) => a + ( b - a ) * Clamp( t, 0f, 1f );
		public static float MoveTowards( float a, float b, float d ) => Math.Abs( b - a ) <= d ? b : a + Math.Sign( b - a ) * d;
	}
	public static class Time {
		public static float timeScale = 1f;
		/// <summary>
		/// Here deltaTime is a fixed 0.02 s times timeScale. In Unity it is the measured frame
		/// time.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
	}
	public static class Debug { public static void Log( object message ) => Console.WriteLine( message ); }
	public static class Application {
		public static string loadedLevelName;
		/// <summary>
		/// Only records the name, whereas Unity actually loads the scene.
		/// </summary>
		public static void LoadLevel( string name ) => loadedLevelName = name;
	}
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new();
		/// <summary>
		/// Values live only in memory for the process, unlike Unity, which persists them.
		/// </summary>
		public static int GetInt( string key ) => ints.GetValueOrDefault( key );
		public static void SetInt( string key, int value ) => ints[key] = value;
	}
	public class GameObject {
		List<Component> components = new();
		public bool activeSelf = true;
		public string tag;
		public Transform transform = new();
		public void SetActive( bool value ) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add( c ); return c; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Delivered to objects even when they are inactive, and a missing receiver is skipped
		/// silently. Unity skips inactive objects and by default reports a missing receiver.
		/// </summary>
		public void SendMessage( string method, object value = null ) {
			foreach( var c in components.ToArray() ) {
				var m = c.GetType().GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
				m?.Invoke( c, m.GetParameters().Length > 0 ? new[] { value } : null );
			}
		}
	}
	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}
	public class Transform { public Vector3 position, localEulerAngles; }
	public class MonoBehaviour : Component {}
	public class Renderer : Component {
		public Material[] materials = new Material[1];
		public Material material { get => materials[0]; set => materials[0] = value; }
	}
	public class MeshRenderer : Renderer {}
	public class Collider : Component {}
	public class AudioSource : Component {
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}
	public class Collision { public Vector3 relativeVelocity; }
	public class HideInInspector : Attribute {}
}
