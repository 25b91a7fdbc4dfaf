using UnityEngine;

/// <summary>What a scene file would hold, made in code: objects, their components and inspector fields.</summary>
public static class Build
{
	public static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
			go.layer = parent.layer;
		}
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	public static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	public static UISprite Sprite(string name, GameObject parent, string spriteName = "")
	{
		UISprite sprite = Obj(name, parent).AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		return sprite;
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	public static UITexture Texture(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<UITexture>();
	}

	public static UIButton Button(string name, GameObject parent)
	{
		UISprite sprite = Sprite(name, parent, name);
		Box(sprite.gameObject, new Vector3(100, 100, 1), true);
		return sprite.gameObject.AddComponent<UIButton>();
	}

	/// <summary>A UI root as NGUI sets it up: UIRoot and UIPanel, with its camera on the UI layer.</summary>
	public static GameObject UIRoot(string name)
	{
		GameObject root = Obj(name);
		root.layer = LayerMask.NameToLayer("UI");
		root.AddComponent<UIRoot>();
		root.AddComponent<UIPanel>();
		Obj("Camera", root).AddComponent<Camera>().cullingMask = 1 << root.layer;
		return root;
	}

	/// <summary>The full-screen background behind the layers: widened to the screen, its texture loaded by name.</summary>
	public static void Background(GameObject root)
	{
		GameObject go = Texture("Background", root).gameObject;
		go.AddComponent<UINodeAdaptation>();
		go.AddComponent<UINodeTexture>().name = "Background";
	}

	public static GameObject Prefab(GameObject go) { return EngineHost.MakePrefab(go); }
}
