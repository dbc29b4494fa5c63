using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class AssetStorageTests : IDisposable
{
	private string root;
	private string dataDir;
	private string serverDir;

	public AssetStorageTests()
	{
		Host.Reset();
		root = Path.Combine(Path.GetTempPath(), "assetstorage-" + Guid.NewGuid().ToString("N"));
		dataDir = Path.Combine(root, "data");
		serverDir = Path.Combine(root, "server");
		Directory.CreateDirectory(dataDir);
		Directory.CreateDirectory(serverDir);
		Host.PersistentDataPath = dataDir;
		File.WriteAllText(Path.Combine(serverDir, "StadiumB.unity3d"), "prefab StadiumB\n");
		File.WriteAllText(Path.Combine(serverDir, "StadiumC.unity3d"), "prefab StadiumC\n");
		AssetStorage.serverUrl = new Uri(serverDir).AbsoluteUri;
	}

	public void Dispose()
	{
		Directory.Delete(root, true);
	}

	// runs frames until the download ends (at most 10 real seconds, for background fetches)
	private bool download()
	{
		bool finished = false;
		AssetStorage.Instance.LoadingFinished += (sender, e) => finished = true;
		AssetStorage.Instance.StartDownload();
		DateTime end = DateTime.Now.AddSeconds(10);
		while (!finished && DateTime.Now < end)
		{
			Host.Frame();
			Thread.Sleep(2);
		}
		return finished;
	}

	[Fact]
	public void Download_FetchesBothBundlesWithProgress()
	{
		Assert.Equal("0%", AssetStorage.Instance.Progress());
		Assert.False(AssetStorage.Instance.CheckAsset());
		Assert.True(download());
		Assert.Equal("100%", AssetStorage.Instance.Progress());
		Assert.True(AssetStorage.Instance.CheckAsset());
		Assert.Equal("prefab StadiumC\n", File.ReadAllText(Path.Combine(dataDir, "StadiumC.unity3d")));
	}

	[Fact]
	public void Download_OverHttp()
	{
		HttpListener listener = new HttpListener();
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(() =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); } catch (HttpListenerException) { return; }
				byte[] body = File.ReadAllBytes(Path.Combine(serverDir, context.Request.Url.AbsolutePath.TrimStart('/')));
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		});
		AssetStorage.serverUrl = "http://127.0.0.1:" + port;
		Assert.True(download());
		listener.Stop();
		Assert.True(AssetStorage.Instance.CheckAsset());
	}

	[Fact]
	public void Download_SkipsPresentBundle()
	{
		File.WriteAllText(Path.Combine(dataDir, "StadiumB.unity3d"), "prefab Kept\n");
		File.Delete(Path.Combine(serverDir, "StadiumB.unity3d"));
		Assert.True(download());
		Assert.True(AssetStorage.Instance.CheckAsset());
		Assert.Equal("prefab Kept\n", File.ReadAllText(Path.Combine(dataDir, "StadiumB.unity3d")));
	}

	[Theory]
	[InlineData(null)]
	[InlineData("file:///nonexistent-asset-server")]
	[InlineData("http://127.0.0.1:1")]
	public void Download_UnreachableServerStillFinishes(string url)
	{
		AssetStorage.serverUrl = url;
		Assert.True(download());
		Assert.False(AssetStorage.Instance.CheckAsset());
	}

	[Fact]
	public void LoadAsset_InstancesPrefabsOfLoadedBundles()
	{
		File.WriteAllText(Path.Combine(dataDir, "StadiumB.unity3d"), "prefab StadiumB\n");
		int finished = 0;
		AssetStorage.Instance.LoadingAssetFinished += (sender, e) => finished++;
		AssetStorage.Instance.StartCoroutine(AssetStorage.Instance.LoadAsset("StadiumB"));
		AssetStorage.Instance.StartCoroutine(AssetStorage.Instance.LoadAsset("StadiumC"));
		for (int i = 0; i < 5; i++)
		{
			Host.Frame();
		}
		Assert.Equal(2, finished);

		Assert.Equal("Loaded StadiumB", AssetStorage.Instance.InstanceAsset("StadiumB"));
		Assert.NotNull(GameObject.Find("StadiumB"));
		Assert.Equal("Prefab StadiumC not found", AssetStorage.Instance.InstanceAsset("StadiumC"));

		AssetStorage.Instance.UnLoadAllAsset();
		Assert.Equal("Prefab StadiumB not found", AssetStorage.Instance.InstanceAsset("StadiumB"));
	}
}
