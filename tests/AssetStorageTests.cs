using System;
using System.IO;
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

	// runs frames until the download ends
	private bool download()
	{
		bool finished = false;
		// A new handler is added on each call and never removed. The limit of 100 frames turns a
		// download that never reports back into a false result instead of a hang.
		AssetStorage.Instance.LoadingFinished += (sender, e) => finished = true;
		AssetStorage.Instance.StartDownload();
		for (int i = 0; i < 100 && !finished; i++)
		{
			Host.Frame();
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
	public void Download_SkipsPresentBundle()
	{
		// A bundle already in the data folder is kept even though the server no longer has it. Its
		// prefab Kept contents stay untouched, and CheckAsset still passes.
		File.WriteAllText(Path.Combine(dataDir, "StadiumB.unity3d"), "prefab Kept\n");
		File.Delete(Path.Combine(serverDir, "StadiumB.unity3d"));
		Assert.True(download());
		Assert.True(AssetStorage.Instance.CheckAsset());
		Assert.Equal("prefab Kept\n", File.ReadAllText(Path.Combine(dataDir, "StadiumB.unity3d")));
	}

	[Fact]
	public void Download_UnreachableServerStillFinishes()
	{
		// Nothing exists at this address. The download still raises LoadingFinished, but
		// CheckAsset stays false.
		AssetStorage.serverUrl = "file:///nonexistent-asset-server";
		Assert.True(download());
		Assert.False(AssetStorage.Instance.CheckAsset());
	}

	[Fact]
	public void LoadAsset_InstancesPrefabsOfLoadedBundles()
	{
		// Only StadiumB is in the data folder. Both LoadAsset coroutines raise
		// LoadingAssetFinished within five frames, but only StadiumB gives a prefab that can be
		// instanced.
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

		// UnLoadAllAsset drops the loaded bundles, so instancing StadiumB afterwards reports that
		// the prefab is not found.
		AssetStorage.Instance.UnLoadAllAsset();
		Assert.Equal("Prefab StadiumB not found", AssetStorage.Instance.InstanceAsset("StadiumB"));
	}
}
