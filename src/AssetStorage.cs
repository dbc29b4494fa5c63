/*
 * The shared store of the downloadable stadiums: downloads the bundles StadiumB and StadiumC from
 * the server (serverUrl) into the data folder, loads them for a match and instantiates their prefabs.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class AssetStorage : MonoBehaviour
{
	public static string serverUrl;

	public event EventHandler LoadingFinished;
	public event EventHandler LoadingAssetFinished;

	/// <summary>
	/// This instance is created on first use and survives level loads through DontDestroyOnLoad.
	/// </summary>
	private static AssetStorage instance;
	private string[] bundleNames = {"StadiumB", "StadiumC"};
	private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
	/// <summary>
	/// This flag stops a second StartDownload from starting a parallel coroutine while one is
	/// already running.
	/// </summary>
	private bool downloading;
	/// <summary>
	/// This is both the loop index of download and the count of finished bundles that Progress
	/// reads.
	/// </summary>
	private int bundlesDone;
	private WWW www;

	public static AssetStorage Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject storage = new GameObject("AssetStorage");
				DontDestroyOnLoad(storage);
				instance = storage.AddComponent<AssetStorage>();
			}
			return instance;
		}
	}

	public void StartDownload()
	{
		if (!downloading)
		{
			downloading = true;
			StartCoroutine(download());
		}
	}

	private IEnumerator download()
	{
		for (bundlesDone = 0; bundlesDone < bundleNames.Length; bundlesDone++)
		{
			string path = bundlePath(bundleNames[bundlesDone]);
			// Bundles already on disk are skipped. A failed download writes no file, so CheckAsset
			// stays false and a later StartDownload tries again.
			if (File.Exists(path))
			{
				continue;
			}
			www = new WWW(serverUrl + "/" + bundleNames[bundlesDone] + ".unity3d");
			yield return www;
			if (www.error == null)
			{
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllBytes(path, www.bytes);
			}
			else
			{
				Debug.Log("AssetStorage: " + bundleNames[bundlesDone] + " not downloaded: " + www.error);
			}
			www = null;
		}
		// LoadingFinished is raised even when some downloads failed.
		downloading = false;
		if (LoadingFinished != null)
		{
			LoadingFinished(this, EventArgs.Empty);
		}
	}

	public string Progress()
	{
		// For example, with the first bundle done and the second at 0.5, done is 1.5, which gives
		// 75%.
		float done = bundlesDone + (www != null ? www.progress : 0f);
		return (int)(done * 100f / bundleNames.Length) + "%";
	}

	public bool CheckAsset()
	{
		foreach (string bundleName in bundleNames)
		{
			if (!File.Exists(bundlePath(bundleName)))
			{
				return false;
			}
		}
		return true;
	}

	public IEnumerator LoadAsset(string bundleName)
	{
		string path = bundlePath(bundleName);
		// Each bundle is loaded only once. A missing file is skipped silently, yet
		// LoadingAssetFinished is still raised after one frame.
		if (!bundles.ContainsKey(bundleName) && File.Exists(path))
		{
			bundles[bundleName] = AssetBundle.CreateFromFile(path);
		}
		yield return null;
		if (LoadingAssetFinished != null)
		{
			LoadingAssetFinished(this, EventArgs.Empty);
		}
	}

	public string InstanceAsset(string prefabName)
	{
		// Loaded bundles are searched in dictionary order, and the first match is instantiated.
		foreach (AssetBundle bundle in bundles.Values)
		{
			GameObject prefab = bundle.Load(prefabName) as GameObject;
			if (prefab != null)
			{
				Instantiate(prefab);
				return "Loaded " + prefabName;
			}
		}
		return "Prefab " + prefabName + " not found";
	}

	public void UnLoadAllAsset()
	{
		foreach (AssetBundle bundle in bundles.Values)
		{
			// With true, objects already loaded from the bundle are unloaded too.
			bundle.Unload(true);
		}
		bundles.Clear();
	}

	private string bundlePath(string bundleName)
	{
		return Path.Combine(Application.persistentDataPath, bundleName + ".unity3d");
	}
}
