// The prefab builders, for the Resources paths that PrefabUtil.ProducePrefab is asked for, and the
// helpers that the scene builders share to make objects. Art is a blank placeholder named by path.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Prefabs
{
	public static void Register()
	{
		Engine.RegisterPrefab("Prefab/Home/HomeMusic", HomeMusic);
		Engine.RegisterPrefab("Prefab/Home/IOSManager", () => new GameObject("IOSManager", typeof(IOSManager)));
		Engine.RegisterPrefab("Prefab/Home/IndexTinengItem", () =>
		{
			IndexTinengItem item = Item<IndexTinengItem>(out Image icon, out Text name);
			item.tinengIcon = icon;
			item.tinengName = name;
			item.tinengInfo = Text("Info", item.transform);
			return item.gameObject;
		});
		Engine.RegisterPrefab("Prefab/Home/IndexToolItem", () =>
		{
			IndexToolItem item = Item<IndexToolItem>(out Image icon, out Text name);
			item.toolIcon = icon;
			item.toolName = name;
			item.toolInfo = Text("Info", item.transform);
			return item.gameObject;
		});
		Engine.RegisterPrefab("Prefab/Home/IndexCatchItem", () =>
		{
			IndexCatchItem item = Item<IndexCatchItem>(out Image icon, out Text name);
			item.catchIcon = icon;
			item.catchName = name;
			item.catchEnable = new GameObject[4];
			for (int i = 0; i < 4; i++) item.catchEnable[i] = Image("Method" + (i + 1), item.transform, "HomeUI/catchMethod" + (i + 1)).gameObject;
			return item.gameObject;
		});
		Engine.RegisterPrefab("Prefab/Home/IndexTrapItem", () =>
		{
			IndexTrapItem item = Item<IndexTrapItem>(out Image icon, out Text name);
			item.trapIcon = icon;
			item.trapName = name;
			item.trapAnims = new GameObject[6];
			for (int i = 0; i < 6; i++)
			{
				item.trapAnims[i] = Image("Anim" + (i + 1), item.transform, null).gameObject;
				Text("Name", item.trapAnims[i].transform);
			}
			return item.gameObject;
		});
	}

	static GameObject HomeMusic()
	{
		GameObject go = new GameObject("HomeMusic");
		AudioSource music = go.AddComponent<AudioSource>();
		music.clip = Clip("Sound/homeMusic");
		music.loop = true;
		music.Play();
		return go;
	}

	// A list entry of an index page: the script, its icon and its name.
	static T Item<T>(out Image icon, out Text name) where T : Component
	{
		GameObject go = Ui(typeof(T).Name, null);
		icon = Image("Icon", go.transform, null);
		name = Text("Name", go.transform);
		return go.AddComponent<T>();
	}

	public static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.SetParent(parent);
		return go;
	}

	public static GameObject Ui(string name, Transform parent, bool active = true)
	{
		GameObject go = Obj(name, parent, typeof(RectTransform));
		go.SetActive(active);
		return go;
	}

	public static Text Text(string name, Transform parent, string text = "")
	{
		Text t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image Image(string name, Transform parent, string sprite, bool active = true)
	{
		Image i = Ui(name, parent, active).AddComponent<Image>();
		i.sprite = Sprite(sprite);
		return i;
	}

	// A text that follows the language, named after its key.
	public static LangTextCls Lang(LangKey key, Transform parent)
	{
		return new LangTextCls { langKey = key, text = Text(key.ToString(), parent) };
	}

	public static RectTransform Rect(Component c) { return (RectTransform)c.transform; }
	public static Sprite Sprite(string path) { return path == null ? null : (Sprite)Resources.Load(path, typeof(Sprite)); }
	public static AudioClip Clip(string path) { return (AudioClip)Resources.Load(path, typeof(AudioClip)); }
}
