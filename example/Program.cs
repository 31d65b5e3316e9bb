/*
 * Stands in for the Unity player for the example game: it registers the scenes, queues build index
 * 0, and runs one frame so the main menu exists and its Start methods have run. Each input line
 * then becomes one command. Lines starting with # are skipped. "wait N" steps N seconds of frames,
 * and "enter" or "leave" sends trigger messages. "show" prints the active objects or one object's
 * fields, and "Type.Method arg" calls a method by reflection. An exception from any command is
 * printed and the loop goes on. The loop ends at end of input, on "quit", or once Application.Quit
 * has raised quitting.
 */
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Console = System.Console;
using Exception = System.Exception;

/// <summary>
/// The start: plays Unity's part. It loads the main menu and reads one command a line (see README).
/// </summary>
public static class Program
{
	public static void Main ()
	{
		bool quit = false;
		// Application.Quit raises quitting, for example from Exit.ExitFunc, so the loop stops
		// before reading the next line.
		Application.quitting += () => quit = true;
		Scenes.Register ();
		// LoadSceneAsync only queues the index; the frame below is what builds the menu.
		SceneManager.LoadSceneAsync (0);
		Engine.Frame ();
		string line;
		while (!quit && (line = Console.ReadLine ()) != null && line.Trim () != "quit")
		{
			try
			{
				// The line is split into at most two parts, so "wait 1.5" gives ["wait", "1.5"]
				// and a lone "show" gives one word with a null arg.
				Run (line.Split (' ', 2, System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries));
			}
			catch (Exception e)
			{
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}

	static void Run (string[] words)
	{
		string command = words.Length > 0 ? words [0] : "";
		string arg = words.Length > 1 ? words [1] : null;
		if (command == "" || command.StartsWith ('#'))
			return;
		// A missing number makes float.Parse throw, which Main reports. "wait 1" runs 50 frames of
		// 0.02 s.
		if (command == "wait")
			Engine.Run (float.Parse (arg, CultureInfo.InvariantCulture));
		else if (command == "enter" || command == "leave")
			Find (arg).SendMessage (command == "enter" ? "OnTriggerEnter" : "OnTriggerExit", GameManager.GM.player.GetComponent<Collider> ());
		else if (command == "show" && arg == null)
			Show ();
		else if (command == "show")
			ShowFields (Find (arg));
		else
			Press (command, arg);
	}

	static void ShowFields (GameObject o)
	{
		Console.WriteLine (o.name + (o.activeInHierarchy ? " (active)" : " (inactive)"));
		foreach (var c in o.components)
			Console.WriteLine (c.GetType ().Name + ": " + Fields (c));
	}

	/// <summary>
	/// Only public instance fields are listed, each formatted by Format, which recurses into nested
	/// objects.
	/// </summary>
	static string Fields (object value) => string.Join (", ", value.GetType ().GetFields ().Where (f => !f.IsStatic).Select (f => f.Name + " = " + Format (f.GetValue (value))));

	// Presses the button wired to Type.Method on the loaded scene's component of that type.
	static void Press (string command, string arg)
	{
		string[] parts = command.Split ('.');
		if (parts.Length != 2)
			throw new Exception ("unknown command " + command);
		// Takes the first component with that type name across every object in load order, active
		// or not.
		var component = Engine.objects.SelectMany (o => o.components).FirstOrDefault (c => c.GetType ().Name == parts [0]) ?? throw new Exception ("no " + parts [0] + " in this scene");
		MethodInfo method = component.GetType ().GetMethod (parts [1]) ?? throw new Exception ("no method " + command);
		// Every parameter receives the same arg converted to its type;
		// "vTopDownController.PauseGame 0" passes int 0. A method with no parameters ignores arg.
		object[] args = method.GetParameters ().Select (p => System.Convert.ChangeType (arg ?? throw new Exception (command + " needs a " + p.ParameterType.Name), p.ParameterType, CultureInfo.InvariantCulture)).ToArray ();
		object result = method.Invoke (component, BindingFlags.DoNotWrapExceptions, null, args, null);
		// A returned IEnumerator is run as a coroutine on that component, as a button calling a
		// coroutine method would.
		if (result is IEnumerator routine)
			((MonoBehaviour)component).StartCoroutine (routine);
	}

	static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name) ?? throw new Exception ("no object " + name);

	static void Show ()
	{
		foreach (var o in Engine.objects.Where (o => o.activeInHierarchy))
		{
			Text text = o.GetComponent<Text> ();
			Button button = o.GetComponent<Button> ();
			Console.WriteLine (o.name + (text ? " \"" + text.text + "\"" : "") + (button ? button.interactable ? " [on]" : " [off]" : ""));
		}
		Console.WriteLine ("ambient light " + RenderSettings.ambientLight + ", time scale " + Time.timeScale);
	}

	/// <summary>
	/// The string arm must precede IEnumerable, because a string is enumerable and would otherwise
	/// print as a list of characters.
	/// </summary>
	static string Format (object value) => value switch
	{
		null => "null",
		Object o => o.name,
		string or System.ValueType => value.ToString (),
		IEnumerable list => "[" + string.Join (", ", list.Cast<object> ().Select (Format)) + "]",
		_ => "{" + Fields (value) + "}",
	};
}
