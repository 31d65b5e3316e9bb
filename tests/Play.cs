/*
 * Loads a scene on fresh prefs, captures everything the game writes to the console, and reads
 * object state and texts by object name. Tests run one at a time because all of them share this
 * static state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Loads one of the example's scenes on fresh prefs, catches what the game writes, and reads what
/// the player sees.
/// </summary>
static class Play
{
	/// <summary>
	/// Holds only what was written since the last Load, because each Load replaces it.
	/// </summary>
	static StringWriter output;

	public static GameManager GM => GameManager.GM;

	public static void Load (int scene, Action savedPrefs = null)
	{
		// Deleting the prefs file first means a test starts with only the prefs that it seeds.
		File.Delete ("PlayerPrefs.txt");
		savedPrefs?.Invoke ();
		Time.timeScale = 1;
		Console.SetOut (output = new StringWriter ());
		Scenes.Register ();
		SceneManager.LoadSceneAsync (scene);
		// One frame runs so that the scene's objects exist before the test reads them.
		Engine.Frame ();
	}

	/// <summary>
	/// First throws when no object has the name.
	/// </summary>
	public static GameObject Find (string name) => Engine.objects.First (o => o.name == name);

	public static bool Active (string name) => Find (name).activeInHierarchy;

	public static string Text (string name) => Find (name).GetComponent<Text> ().text;

	public static bool On (string name) => Find (name).GetComponent<Button> ().interactable;

	/// <summary>
	/// Counts only lines that match exactly, so a longer line that contains the text is not
	/// counted.
	/// </summary>
	public static int Count (string line) => output.ToString ().Split (Environment.NewLine).Count (l => l == line);

	public static void Enter (string name) => Find (name).SendMessage ("OnTriggerEnter", GM.player.GetComponent<Collider> ());

	public static void Leave (string name) => Find (name).SendMessage ("OnTriggerExit", GM.player.GetComponent<Collider> ());
}
