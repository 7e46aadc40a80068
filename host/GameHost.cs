// The host: starts the boot scene as Unity would and runs the player's commands (frames, touches, tilt, contacts, app pause).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Dortefen.PageFlow;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public class GameHost
	{
		/// <summary>
		/// Printed for an unknown verb, a wrong argument count or a number that fails to parse.
		/// </summary>
		const string Usage = "usage: wait S | tap NAME[#N] | hold NAME[#N] S | tilt X | touch A B | leave A B | pause | resume | show | quit";
		/// <summary>
		/// Show walks these root objects in this order.
		/// </summary>
		static readonly string[] ShownParents = { "UIScreenParent", "BGScreenParent", "MainScreenParent", "UIPopupParent" };

		// setup runs after the scene is built and before it loads: the inspector's part (e.g. DebugManager's switches).
		public static GameHost Start(string saveDir, SystemLanguage language = SystemLanguage.English, int seed = 1, System.Action setup = null)
		{
			// The engine and the static background flag are reset first, so a second Start in the
			// same process begins clean. Every prefab is registered before LoadScene.
			Engine.Reset();
			inBackground = false;
			Engine.PersistentDataPath = saveDir;
			Engine.SystemLanguage = language;
			// Seeding UnityEngine.Random makes the same seed and commands give the same random
			// draws.
			Random.InitState(seed);
			BootScene.Build();
			Screens.Register();
			GameField.Register();
			TitlePopups.Register();
			ResultPopups.Register();
			if (setup != null) setup();
			Engine.LoadScene();
			Engine.Step();
			return new GameHost();
		}

		public string Command(string line)
		{
			// The previous writer is restored in finally, even when a command throws. The returned
			// text holds only what this one line printed.
			TextWriter previous = Engine.Output;
			Tee tee = new Tee(previous);
			Engine.Output = tee;
			// A null separator splits on whitespace and empty entries are dropped, so "  tap
			// Start " gives tap and Start. An empty line gives no verb and prints Usage.
			try { Run(line.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries)); }
			finally { Engine.Output = previous; }
			return tee.Text.ToString();
		}

		static void Run(string[] args)
		{
			string verb = args.Length > 0 ? args[0] : "";
			float number;
			// This runs for these four verbs before their arguments are checked.
			if (verb == "tap" || verb == "hold" || verb == "touch" || verb == "leave") Engine.StartPending();
			// Numbers parse with the invariant culture: "0.5" is accepted and "1,5" prints Usage.
			if (verb == "wait" && args.Length == 2 && Number(args[1], out number))
			{
				if (inBackground) Engine.Print("the app is in the background: no frames run until resume");
				else Engine.Run(number);
			}
			else if (verb == "tap" && args.Length == 2) Press(args[1], 0);
			else if (verb == "hold" && args.Length == 3 && Number(args[2], out number)) Press(args[1], number);
			else if (verb == "tilt" && args.Length == 2 && Number(args[1], out number)) Input.acceleration = new Vector3(number, 0, 0);
			else if ((verb == "touch" || verb == "leave") && args.Length == 3) Contact(args[1], args[2], verb == "touch");
			else if ((verb == "pause" || verb == "resume") && args.Length == 1) Engine.ApplicationPause(inBackground = verb == "pause");
			else if (verb == "show" && args.Length == 1) Show();
			else if (verb != "quit" || args.Length != 1) Engine.Print(Usage);
		}

		/// <summary>
		/// Static, so it is shared by every GameHost and cleared only by Start.
		/// </summary>
		static bool inBackground;

		static bool Number(string text, out float value)
		{
			return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		// The N-th active object of that name ("Name#N", 1-based), or null after saying so.
		static GameObject Find(string nameAndIndex)
		{
			string[] parts = nameAndIndex.Split('#');
			int index = 1;
			// "Enemy#3" gives index 3. "Enemy#0", "Enemy#-1", "Enemy#x" and "a#1#2" all end below
			// 1 and find nothing.
			if (parts.Length > 2 || (parts.Length == 2 && !int.TryParse(parts[1], out index))) index = 0;
			// With index 3, two matches are skipped and the third active match in SceneObjects
			// order is returned.
			GameObject obj = index < 1 ? null : Engine.SceneObjects.Where(o => o != null && o.activeInHierarchy && o.name == parts[0]).Skip(index - 1).FirstOrDefault();
			if (obj == null) Engine.Print("no active object named " + nameAndIndex);
			return obj;
		}

		// A touch: the messages the page-flow ButtonBase answers, with seconds of frames between press and release, then the click.
		static void Press(string name, float seconds)
		{
			GameObject obj = Find(name);
			if (obj == null) return;
			Selectable selectable = obj.GetComponent<Selectable>();
			if (selectable != null && !selectable.interactable)
			{
				Engine.Print(obj.name + " is not interactable");
				return;
			}
			// the topmost popup covers the screens and popups under it; the title's TopUI leaves the field's tap-to-start free
			Transform popups = GameObjectManager.GetUiPopupParentObj().transform, top = null;
			// The last active child wins, since uGUI draws later siblings on top of earlier ones.
			for (int i = 0; i < popups.childCount; i++) if (popups.GetChild(i).gameObject.activeSelf) top = popups.GetChild(i);
			if (top != null && top.name != "TopUI" && !IsUnder(obj.transform, top))
			{
				Engine.Print(obj.name + " is covered by " + top.name);
				return;
			}
			ButtonBase[] buttons = obj.GetComponents<ButtonBase>();
			// Every ButtonBase on the object is pressed, frames run only for hold, then all are
			// released, and only after that are the clicks sent. A uGUI Button's onClick and a
			// Toggle flip follow those clicks.
			foreach (ButtonBase button in buttons) button.OnPress(true);
			if (seconds > 0) Engine.Run(seconds);
			foreach (ButtonBase button in buttons) button.OnPress(false);
			foreach (ButtonBase button in buttons) button.CallOnClick();
			Button uiButton = obj.GetComponent<Button>();
			if (uiButton != null) uiButton.onClick.Invoke();
			Toggle toggle = obj.GetComponent<Toggle>();
			if (toggle != null) toggle.isOn = !toggle.isOn;
		}

		static bool IsUnder(Transform node, Transform parent)
		{
			// A node counts as under itself, so tapping the popup root is allowed.
			for (; node != null; node = node.parent) if (node == parent) return true;
			return false;
		}

		static void Contact(string a, string b, bool enter)
		{
			GameObject first = Find(a);
			// The second name is looked up only when the first is found, so at most one "no active
			// object" message is printed.
			GameObject second = first == null ? null : Find(b);
			if (second != null) Engine.Contact(first, second, enter);
		}

		// The active objects under the screen and popup parents, as an indented tree.
		static void Show()
		{
			foreach (string name in ShownParents)
			{
				// Only a root object with that name counts.
				GameObject parent = Engine.SceneObjects.FirstOrDefault(o => o != null && o.name == name && o.transform.parent == null);
				if (parent != null) ShowTree(parent.transform, 0);
			}
		}

		static void ShowTree(Transform node, int depth)
		{
			List<Transform> children = new List<Transform>();
			// Inactive children and everything under them are left out of the tree.
			for (int i = 0; i < node.childCount; i++)
				if (node.GetChild(i).gameObject.activeSelf) children.Add(node.GetChild(i));
			Engine.Print(new string(' ', depth * 2) + node.name + Describe(node.gameObject));
			for (int i = 0; i < children.Count; i++)
			{
				// repeated plain leaves (spawned enemies, coins) on one line
				int same = 1;
				while (Plain(children[i]) && i + same < children.Count && Plain(children[i + same]) && children[i + same].name == children[i].name) same++;
				if (same > 1) Engine.Print(new string(' ', depth * 2 + 2) + children[i].name + " x" + same);
				else ShowTree(children[i], depth + 1);
				i += same - 1;
			}
		}

		static bool Plain(Transform node)
		{
			// Inactive children still count here, so an object whose children are all hidden is
			// not plain.
			return node.childCount == 0 && Describe(node.gameObject) == "";
		}

		static string Describe(GameObject obj)
		{
			string text = "";
			Text label = obj.GetComponent<Text>();
			// Newlines are flattened so each node stays on one output line.
			if (label != null) text += ": " + (label.text ?? "").Replace("\n", " ");
			Toggle toggle = obj.GetComponent<Toggle>();
			Button button = obj.GetComponent<Button>();
			// A toggle is checked before a button. An object with a ButtonBase but no uGUI Button
			// is still marked as a button.
			if (toggle != null) text += toggle.isOn ? " [toggle on]" : " [toggle off]";
			else if (button != null) text += button.interactable ? " [button]" : " [button, not interactable]";
			else if (obj.GetComponent<ButtonBase>() != null) text += " [button]";
			return text;
		}

		// Everything printed during a command, also forwarded to the previous output.
		class Tee : TextWriter
		{
			readonly TextWriter next;
			public readonly StringBuilder Text = new StringBuilder();
			public Tee(TextWriter next) { this.next = next; }
			public override Encoding Encoding { get { return Encoding.UTF8; } }
			/// <summary>
			/// Writes are both captured and passed on.
			/// </summary>
			public override void Write(char value) { Text.Append(value); next.Write(value); }
			public override void Write(string value) { Text.Append(value); next.Write(value); }
			/// <summary>
			/// WriteLine goes through Write, so the line and its newline land in both writers.
			/// </summary>
			public override void WriteLine(string value) { Write(value); Write(CoreNewLine); }
		}
	}
}
