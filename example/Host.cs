// Does Unity's part for the game's scripts: starts a scene, then reads the player's input from
// standard input, one command a line, and runs one frame after each.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host {
	public static void Main(string[] args) {
		Scenes.Register();
		Engine.Start(args.Length > 0 ? args[0] : "boot");
		string line;
		while (!Engine.Quit && (line = Console.ReadLine()) != null)
			Do(line);
	}

	/// <summary>
	/// click NAME, drag CUP TARGET, key K, gui X Y, wait SECONDS or show; then one frame,
	/// after which show prints the scene as it is drawn.
	/// </summary>
	public static void Do(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		switch (w[0]) {
			case "click":
				Click(w[1]);
				break;
			case "drag":
				Drag(w[1], w[2]);
				break;
			case "key":
				Engine.Press(w[1]);
				break;
			case "gui":
				Engine.Click(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
				break;
			case "wait":
				for (int i = 1; i < Math.Round(double.Parse(w[1], CultureInfo.InvariantCulture) / Engine.FrameTime) && !Engine.Quit; i++)
					Engine.Frame();
				break;
			case "show":
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
		}
		if (!Engine.Quit)
			Engine.Frame();
		if (w[0] == "show")
			Show();
	}

	static void Click(string name) {
		Button button = Engine.Find(name)?.GetComponent<Button>();
		if (button == null || !button.enabled || !button.interactable || button.onClick == null)
			Console.WriteLine($"click {name}: no active, interactable button of that name");
		else
			Engine.Safe(button.onClick);
	}

	/// <summary>
	/// As Unity's event system does: OnBeginDrag and OnDrag on the cup, OnDrop on the target, then
	/// OnEndDrag on the cup.
	/// </summary>
	static void Drag(string cupName, string targetName) {
		GameObject cup = Engine.Find(cupName), target = Engine.Find(targetName);
		if (cup == null || target == null) {
			Console.WriteLine($"drag: no active object named {(cup == null ? cupName : targetName)}");
			return;
		}
		PointerEventData data = new PointerEventData();
		Engine.Safe(() => cup.GetComponent<IBeginDragHandler>()?.OnBeginDrag(data));
		Engine.Safe(() => cup.GetComponent<IDragHandler>()?.OnDrag(data));
		Engine.Safe(() => target.GetComponent<IDropHandler>()?.OnDrop(data));
		Engine.Safe(() => cup.GetComponent<IEndDragHandler>()?.OnEndDrag(data));
	}

	static void Show() {
		Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
		foreach (Transform root in Engine.Roots)
			Show(root, 1);
		foreach (Engine.Control c in Engine.LastGui)
			Console.WriteLine($"  GUI {c.Kind} {c.Rect} {c.Text}");
	}

	static void Show(Transform t, int depth) {
		if (!t.gameObject.activeSelf)
			return;
		string line = new string(' ', 2 * depth) + t.name;
		Text text = t.GetComponent<Text>();
		Image image = t.GetComponent<Image>();
		Button button = t.GetComponent<Button>();
		if (text != null)
			line += $" \"{text.text}\"";
		if (image != null && image.sprite != null)
			line += $" [{image.sprite.name}{(image.enabled ? "" : ", hidden")}]";
		if (button != null && !button.interactable)
			line += " (not interactable)";
		Console.WriteLine(line);
		foreach (Transform child in t)
			Show(child, depth + 1);
	}
}
