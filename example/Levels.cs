/*
 * The start's level builders: they create the objects that the scripts look up, with the public
 * fields that the scripts read set, and blank placeholder art named after the field it fills.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Example
{
	public static partial class Levels
	{
		public static void RegisterAll()
		{
			Host.RegisterLevel("mainMenu", () => buildMainMenu());
			Host.RegisterLevel("loadingScreen", () => buildLoadingScreen());
			Host.RegisterLevel("gameStadionA", () => buildStadium("gameStadionA"));
			Host.RegisterLevel("gameStadionB", () => buildStadium("gameStadionB"));
			Host.RegisterLevel("gameStadionC", () => buildStadium("gameStadionC"));
		}

		static partial void buildMainMenu();
		static partial void buildLoadingScreen();
		static partial void buildStadium(string level);

		/* A TextAsset with the text of src/Resources/NAME.xml. */
		public static TextAsset text(string name)
		{
			TextAsset asset = new TextAsset { name = name };
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".xml");
			if (File.Exists(file)) asset.text = File.ReadAllText(file);
			return asset;
		}

		/* A new object, optionally under a parent, at a local position. */
		public static GameObject make(string name, Transform parent, Vector3 localPosition)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = localPosition;
			return go;
		}

		/* Fills every empty art field (textures, fonts, styles, skins, materials, sounds) with a blank placeholder named after the field. */
		public static T fill<T>(T component) where T : Component
		{
			for (Type t = component.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object value = f.GetValue(component);
					if (value != null && !(value is UnityEngine.Object && !(UnityEngine.Object)value)) continue;
					object placeholder = null;
					if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Texture2D)) placeholder = new Texture2D(64, 64) { name = f.Name };
					else if (f.FieldType == typeof(Font)) placeholder = new Font { name = f.Name };
					else if (f.FieldType == typeof(GUIStyle)) placeholder = new GUIStyle { name = f.Name };
					else if (f.FieldType == typeof(GUISkin)) placeholder = new GUISkin { name = f.Name };
					else if (f.FieldType == typeof(Material)) placeholder = new Material(f.Name);
					else if (f.FieldType == typeof(AudioSource)) placeholder = make(f.Name, component.transform, Vector3.zero).AddComponent<AudioSource>();
					if (placeholder != null) f.SetValue(component, placeholder);
				}
			}
			return component;
		}
	}
}
