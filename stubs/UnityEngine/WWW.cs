// Stand-in for the engine's download and bundle part: WWW (file:// read at once, http(s):// fetched
// in the background) and AssetBundle, whose stand-in format is plain text, one line "prefab NAME"
// for each prefab the bundle holds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public partial class WWW
	{
		private static HttpClient client = new HttpClient();
		private volatile bool done;
		private float received;
		private byte[] data;
		private string failure;

		public WWW(string url)
		{
			if (url.StartsWith("http://") || url.StartsWith("https://"))
			{
				Task.Run(() => fetch(url));
				return;
			}
			try
			{
				if (!url.StartsWith("file://"))
				{
					throw new ArgumentException("unsupported address " + url);
				}
				data = File.ReadAllBytes(new Uri(url).LocalPath);
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
			received = 1f;
			done = true;
		}

		private async Task fetch(string url)
		{
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead))
				{
					response.EnsureSuccessStatusCode();
					long total = response.Content.Headers.ContentLength ?? 0;
					Stream stream = await response.Content.ReadAsStreamAsync();
					MemoryStream memory = new MemoryStream();
					byte[] buffer = new byte[8192];
					int count;
					while ((count = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
					{
						memory.Write(buffer, 0, count);
						if (total > 0)
						{
							received = (float)memory.Length / total;
						}
					}
					data = memory.ToArray();
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
			received = 1f;
			done = true;
		}

		public bool isDone { get { return done; } }
		public float progress { get { return received; } }
		public string error { get { return done ? failure : null; } }
		public byte[] bytes { get { return done ? data : null; } }
	}

	public partial class AssetBundle : Object
	{
		private List<string> prefabs = new List<string>();
		private List<GameObject> loaded = new List<GameObject>();

		public static AssetBundle CreateFromFile(string path)
		{
			if (!File.Exists(path))
			{
				return null;
			}
			AssetBundle bundle = new AssetBundle();
			bundle.name = Path.GetFileName(path);
			foreach (string line in File.ReadAllLines(path))
			{
				if (line.StartsWith("prefab "))
				{
					bundle.prefabs.Add(line.Substring(7).Trim());
				}
			}
			return bundle;
		}

		public Object Load(string name)
		{
			if (!prefabs.Contains(name))
			{
				return null;
			}
			// Every call makes a new prefab, even for a name loaded before; Unity returns the same
			// asset object for repeated loads.
			GameObject prefab = Host.MakePrefab(new GameObject(name));
			loaded.Add(prefab);
			return prefab;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
			{
				foreach (GameObject prefab in loaded)
				{
					Object.Destroy(prefab);
				}
			}
			// The stub can still load after this, unlike Unity, where an unloaded bundle can load
			// nothing more.
			loaded.Clear();
		}
	}
}
