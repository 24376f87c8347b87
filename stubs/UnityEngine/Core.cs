// Stand-in of Unity (UnityEngine core types: objects, math, Debug, Application, PlayerPrefs, Screen); plain code, no engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum HideFlags { HideAndDontSave = 61 }

	public class Object
	{
		public string name;
		public HideFlags hideFlags;
		/// <summary>
		/// Only a null reference is false here; Unity's conversion also gives false for an object
		/// that has been destroyed.
		/// </summary>
		public static implicit operator bool(Object o) => (object)o != null;
		/// <summary>
		/// Does nothing in this stub; Unity keeps the target alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject?.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}
	public class Transform : Component { public Vector3 position; }
	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour { }

	public class GameObject : Object
	{
		public static readonly List<GameObject> All = new List<GameObject>();
		readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public GameObject() : this("New Game Object") { }
		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); All.Add(this); }
		public T AddComponent<T>() where T : Component, new() { T c = new T(); c.gameObject = this; components.Add(c); return c; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Matches the name against each object in All, with no path and no active check, unlike
		/// Unity, which finds only active objects.
		/// </summary>
		public static GameObject Find(string name) => All.Find(g => g.name == name);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public override string ToString() => $"({x}, {y})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1 };
	}

	/// <summary>Row-major 4x4; default is all zeros as in Unity.</summary>
	public struct Matrix4x4
	{
		float[] m;
		public float this[int row, int col] => m == null ? 0 : m[row * 4 + col];
		public static Matrix4x4 identity => new Matrix4x4 { m = new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 } };
		public void SetTRS(Vector3 p, Quaternion q, Vector3 s)
		{
			float x = q.x, y = q.y, z = q.z, w = q.w;
			m = new float[] {
				(1 - 2 * (y * y + z * z)) * s.x, 2 * (x * y - z * w) * s.y, 2 * (x * z + y * w) * s.z, p.x,
				2 * (x * y + z * w) * s.x, (1 - 2 * (x * x + z * z)) * s.y, 2 * (y * z - x * w) * s.z, p.y,
				2 * (x * z - y * w) * s.x, 2 * (y * z + x * w) * s.y, (1 - 2 * (x * x + y * y)) * s.z, p.z,
				0, 0, 0, 1 };
		}
		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			float[] r = new float[16];
			for (int i = 0; i < 16; i++)
				for (int k = 0; k < 4; k++) r[i] += a[i / 4, k] * b[k, i % 4];
			return new Matrix4x4 { m = r };
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMin => x;
		public float yMin => y;
		public override string ToString() => $"({x}, {y}, {width}, {height})";
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black => new Color(0, 0, 0);
		public static Color white => new Color(1, 1, 1);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f);
		public static Color clear => new Color(0, 0, 0, 0);
		public static Color Lerp(Color x, Color y, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
		public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public override bool Equals(object o) => o is Color c && this == c;
		public override int GetHashCode() => HashCode.Combine(r, g, b, a);
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
		public static string persistentDataPath
		{
			get
			{
				// Unity picks a per-platform folder; this stub takes the variable, or a folder
				// under the working directory, and creates it.
				string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA");
				p = string.IsNullOrEmpty(p) ? Path.Combine(Directory.GetCurrentDirectory(), "PersistentData") : p;
				Directory.CreateDirectory(p);
				return p;
			}
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Held in memory only, so values are lost when the program ends; Unity saves them to disk.
		/// </summary>
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static string GetString(string key) => values.TryGetValue(key, out string v) ? v : "";
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteKey(string key) => values.Remove(key);
	}

	/// <summary>Settable by a player program; phone-sized landscape by default.</summary>
	public sealed class Screen
	{
		public static int width = 1280, height = 720;
	}
}
namespace UnityEngine.SceneManagement { public static class SceneManager { } }
namespace UnityEngine.Events { public class UnityEvent { } }
namespace UnityEngine.Audio { public class AudioMixer { } }
