/*
 * Turns one text command into what a tap, a slider drag, a physics move or elapsed time would do
 * to the scene, and answers in text. Tap and Drag first pass their target through Tappable, which
 * tries each match against Check and OffScreen before any SendMessage. Move carries the trailer
 * along with the car, and Show reads the scene through EngineHost and Describe. A FormatException
 * from the invariant-culture number parsing becomes an answer instead of escaping.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>The typed commands: what NGUI's camera, the physics and the clock would deliver.</summary>
public static class Host
{
	/// <summary>
	/// The dot is the decimal mark whatever the machine's culture, both when commands are parsed
	/// and when values are printed.
	/// </summary>
	private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	/// <summary>Runs one command line and returns the answer; null ends the session.</summary>
	public static string Execute(string line)
	{
		// A count of 2 splits off only the command word, so "drag A/Thumb 0.5" gives "drag" and
		// "A/Thumb 0.5". A blank line yields no parts and an empty answer, which, unlike null,
		// keeps the session going.
		string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0) return string.Empty;
		string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		try
		{
			switch (parts[0])
			{
				// click sends OnClick with no value; press and release send OnPress with true and
				// false, which Tap casts back to choose its wording.
				case "click": return Tap(arg, "OnClick", null);
				case "press": return Tap(arg, "OnPress", true);
				case "release": return Tap(arg, "OnPress", false);
				case "drag": return Drag(arg);
				case "move": return Move(arg);
				case "wait": EngineHost.Run(float.Parse(arg, Inv)); return "waited " + arg + " s";
				case "show": return arg.Length == 0 ? Show() : Show(arg);
				case "quit": return null;
				default: return "unknown command: " + parts[0];
			}
		}
		catch (FormatException) { return "bad number in: " + line; }
	}

	/// <summary>Finds an object that takes taps: active, with an enabled collider.</summary>
	private static GameObject Tappable(string path, out string refusal)
	{
		foreach (GameObject match in EngineHost.FindAll(path))
		{
			// Several objects can match one path, and the first that passes every check wins, so
			// an inactive copy does not hide an active one.
			GameObject found = Check(match, path, out refusal);
			if (refusal == null) return found;
		}
		// When no match passes, the refusal comes from the single object EngineHost.Find returns,
		// or is "not found" when that is null.
		return Check(EngineHost.Find(path, true), path, out refusal);
	}

	/// <summary>
	/// Checks run in order: null, inactive, collider missing or disabled, off screen. The object is
	/// returned even when refused, so callers must test refusal first.
	/// </summary>
	private static GameObject Check(GameObject go, string path, out string refusal)
	{
		refusal = null;
		if (go == null) refusal = "not found: " + path;
		else if (!go.activeInHierarchy) refusal = "refused: " + path + " is inactive";
		else
		{
			Collider collider = go.GetComponent<Collider>();
			if (collider == null || !collider.enabled) refusal = "refused: " + path + " takes no taps";
			else if (OffScreen(go)) refusal = "refused: " + path + " is off screen";
		}
		return go;
	}

	/// <summary>Clipping panels hide what lies outside their window, so NGUI's camera does not reach it.</summary>
	private static bool OffScreen(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel == null || panel.clipping == UIDrawCall.Clipping.None) continue;
			Vector3 p = t.InverseTransformPoint(go.transform.position);
			Vector4 r = panel.finalClipRegion;
			// Only the pivot is tested, in the panel's own space, against the window's centre (x,
			// y) and size (z, w). For a 1500 by 600 window centred at (0, 0), x 800 is off screen
			// since 800 > 750, while x 700 passes.
			if (Mathf.Abs(p.x - r.x) > r.z / 2f || Mathf.Abs(p.y - r.y) > r.w / 2f) return true;
		}
		return false;
	}

	private static string Tap(string path, string message, object value)
	{
		string refusal;
		GameObject go = Tappable(path, out refusal);
		if (refusal != null) return refusal;
		go.SendMessage(message, value);
		return (message == "OnClick" ? "clicked " : (bool)value ? "pressed " : "released ") + EngineHost.PathOf(go);
	}

	private static string Drag(string arg)
	{
		string[] a = arg.Split(' ');
		if (a.Length != 2) return "usage: drag PATH VALUE";
		string refusal;
		GameObject thumb = Tappable(a[0], out refusal);
		if (refusal != null) return refusal;
		UISlider slider = null;
		// The nearest UISlider from the tapped object upward, itself included, so a slider thumb
		// finds the UISlider on its parent.
		for (Transform t = thumb.transform; t != null && slider == null; t = t.parent) slider = t.GetComponent<UISlider>();
		if (slider == null) return "not a slider: " + a[0];
		// Press, set and release bracket the change as a real drag would. The value is clamped
		// first: 1.7 gives 1.00 and -0.2 gives 0.00.
		thumb.SendMessage("OnPress", true);
		slider.value = Mathf.Clamp01(float.Parse(a[1], Inv));
		thumb.SendMessage("OnPress", false);
		return "dragged " + a[0] + " to " + slider.value.ToString("0.00", Inv);
	}

	/// <summary>The physics stand-in's part: places the driven car, and its trailer the same way behind it.</summary>
	private static string Move(string arg)
	{
		string[] a = arg.Split(' ');
		if (a.Length < 2) return "usage: move X Z [YAW]";
		// The first active object in EngineHost.Objects with CarDynamics is moved; in LevelScene
		// only the driven body gets CarDynamics.
		CarDynamics car = EngineHost.Objects.Select(o => o.GetComponent<CarDynamics>()).FirstOrDefault(c => c != null && c.gameObject.activeInHierarchy);
		if (car == null) return "no car to move";
		Transform t = car.transform;
		GameObject trailer = EngineHost.Objects.FirstOrDefault(o => o.name == "Trailer" && o.GetComponent<Axles>() != null && o.GetComponent<CarDynamics>() == null);
		Vector3 local = Vector3.zero;
		Quaternion relative = Quaternion.identity;
		if (trailer != null)
		{
			// The trailer's pose is taken relative to the car before the car moves and applied
			// again afterwards, so the hitch holds: a trailer 7.5 behind a car turned to yaw 90
			// ends 7.5 along -x from it.
			local = t.InverseTransformPoint(trailer.transform.position);
			relative = Quaternion.Inverse(t.rotation) * trailer.transform.rotation;
		}
		// Height is kept. Yaw is optional, and when it is given it replaces the whole rotation
		// with a turn about y.
		t.position = new Vector3(float.Parse(a[0], Inv), t.position.y, float.Parse(a[1], Inv));
		if (a.Length > 2) t.rotation = Quaternion.Euler(0, float.Parse(a[2], Inv), 0);
		if (trailer != null)
		{
			trailer.transform.position = t.TransformPoint(local);
			trailer.transform.rotation = t.rotation * relative;
		}
		return "car at " + t.position;
	}

	/// <summary>The scene's name and the UI layers and pop-ups standing at the centre.</summary>
	private static string Show()
	{
		StringBuilder sb = new StringBuilder("scene: " + Application.loadedLevelName);
		foreach (GameObject go in EngineHost.Objects)
		{
			if (!go.activeInHierarchy) continue;
			bool layer = go.GetComponent<MainLayerBase>() != null || go.GetComponent<MainPopUpBase>() != null || go.GetComponent<GamePopUpBase>() != null || go.GetComponent<GameLayer>() != null;
			Vector3 p = go.transform.localPosition;
			// Centre means within 1 unit of the parent's origin on x and y, so a layer at local
			// (0.5, -0.3) is listed and one moved aside to (-120, 0) is not.
			if (layer && Mathf.Abs(p.x) < 1f && Mathf.Abs(p.y) < 1f) sb.Append("\ncentre: " + go.name);
		}
		return sb.ToString();
	}

	/// <summary>Every active object under PATH with its position and its widget's state.</summary>
	private static string Show(string path)
	{
		GameObject root = EngineHost.Find(path, true);
		if (root == null) return "not found: " + path;
		StringBuilder sb = new StringBuilder();
		foreach (Transform t in root.GetComponentsInChildren<Transform>())
			sb.Append(Describe(t.gameObject)).Append('\n');
		return sb.ToString().TrimEnd('\n');
	}

	public static string Describe(GameObject go)
	{
		// One line: the path and local position, then a tag for each component present, always in
		// this order.
		StringBuilder sb = new StringBuilder(EngineHost.PathOf(go) + " " + go.transform.localPosition);
		UIWidget widget = go.GetComponent<UIWidget>();
		if (widget != null)
		{
			if (widget is UILabel) sb.Append(" text=\"" + ((UILabel)widget).text + "\"");
			if (widget is UISprite) sb.Append(" sprite=" + ((UISprite)widget).spriteName);
			if (widget is UITexture) sb.Append(" texture=" + TextureName(((UITexture)widget).mainTexture));
			sb.Append(widget.enabled ? " enabled" : " disabled").Append(" alpha=" + widget.alpha.ToString("0.##", Inv));
		}
		UIButton button = go.GetComponent<UIButton>();
		if (button != null) sb.Append(button.isEnabled ? " button=on" : " button=off");
		UISlider slider = go.GetComponent<UISlider>();
		if (slider != null) sb.Append(" value=" + slider.value.ToString("0.00", Inv));
		Camera camera = go.GetComponent<Camera>();
		if (camera != null) sb.Append(camera.enabled ? " camera=on" : " camera=off");
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer != null) sb.Append(" renderer=" + (renderer.enabled ? "on" : "off") + (renderer.sharedMaterial ? " material=" + renderer.sharedMaterial.name : ""));
		return sb.ToString();
	}

	// A texture made in code has no name: its size tells it apart from none.
	private static string TextureName(Texture texture)
	{
		if (!texture) return "none";
		return !string.IsNullOrEmpty(texture.name) ? texture.name : texture.width + "x" + texture.height;
	}
}
