// Stand-in for the Unity engine: the members the scripts call, and a frame loop that plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using System.Text.Json;
using BigGustave;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color white = new Color(1f, 1f, 1f, 1f);

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Transform
	{
		public Vector3 localPosition;
	}

	public class GameObject
	{
		public string name;
		public Transform transform = new Transform();
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component = new T();
			component.gameObject = this;
			MonoBehaviour.behaviours.Add(component);
			return component;
		}
	}

	public class Coroutine
	{
	}

	public class WaitForSeconds
	{
		/// <summary>
		/// The delay is ignored and the routine goes straight on, unlike Unity, which resumes it
		/// after that many seconds.
		/// </summary>
		public WaitForSeconds(float seconds)
		{
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public class MonoBehaviour
	{
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		public GameObject gameObject;
		private bool started;

		public Transform transform {
			get { return gameObject.transform; }
		}

		// Runs the routine to its end at once; a yielded routine runs the same way, anything else yielded passes.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext()) {
				if (routine.Current is IEnumerator inner)
					StartCoroutine(inner);
			}
			return new Coroutine();
		}

		// No native memory here, so there is nothing to free.
		public static void Destroy(object obj)
		{
		}

		// One frame: Start once before the first Update, then Update, for each behaviour whose object is active.
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.frameCount++;
			foreach (MonoBehaviour b in behaviours.ToArray()) {
				// Only the object's own flag is checked; Unity also skips disabled components and
				// children of inactive objects.
				if (!b.gameObject.activeSelf)
					continue;
				if (!b.started) {
					b.started = true;
					b.Call("Start");
				}
				b.Call("Update");
			}
		}

		private void Call(string method)
		{
			// A Start written as an IEnumerator is only called here, so its body never runs,
			// unlike Unity, which starts it as a coroutine.
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				m.Invoke(this, null);
		}
	}

	public enum TextureFormat
	{
		RGB24
	}

	public class Texture2D
	{
		public int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		// No frame buffer here: the texture stays black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			return PngBuilder.Create(width, height, false).Save();
		}

		public static implicit operator bool(Texture2D tex)
		{
			return tex != null;
		}
	}

	public class WWWForm
	{
		internal MultipartFormDataContent content = new MultipartFormDataContent();

		public void AddField(string fieldName, string value)
		{
			content.Add(new StringContent(value), fieldName);
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			ByteArrayContent part = new ByteArrayContent(contents);
			part.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
			content.Add(part, fieldName, fileName);
		}
	}

	public class WWW
	{
		private static HttpClient client = new HttpClient();
		private byte[] bytes;
		public string error;
		public string text;

		public WWW(string url) : this(url, null)
		{
		}

		// Loads at once: a file:// address from disk, any other over HTTP, a POST when a form is given.
		public WWW(string url, WWWForm form)
		{
			try {
				if (url.StartsWith("file://"))
					bytes = File.ReadAllBytes(url.Substring("file://".Length));
				else {
					HttpResponseMessage response = form == null ? client.GetAsync(url).Result : client.PostAsync(url, form.content).Result;
					response.EnsureSuccessStatusCode();
					bytes = response.Content.ReadAsByteArrayAsync().Result;
				}
				text = Encoding.UTF8.GetString(bytes);
			} catch (Exception e) {
				error = (e.InnerException ?? e).Message;
			}
		}

		public Texture2D texture {
			get {
				Png png = Png.Open(bytes);
				// Only the PNG's size is taken and the texture gets no pixels, unlike Unity, which
				// decodes the image into it.
				return new Texture2D(png.Width, png.Height, TextureFormat.RGB24, false);
			}
		}

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}

	public static class PlayerPrefs
	{
		private static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		private static Dictionary<string, string> Load()
		{
			if (!File.Exists(FilePath))
				return new Dictionary<string, string>();
			return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath));
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Load().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = Load();
			prefs[key] = value;
			File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
		}
	}

	public static class Application
	{
		/// <summary>
		/// A writable field, so tests can move it; in Unity it is a read-only property.
		/// </summary>
		public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game")).FullName;

		// No browser here: the URL is written out.
		public static void OpenURL(string url)
		{
			Console.WriteLine(url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static int frameCount;
	}
}
