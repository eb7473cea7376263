using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes with the host's commands, and reads what they print and show.
/// </summary>
public abstract class Play {
	readonly StringWriter output = new StringWriter();

	protected Play() {
		Console.SetOut(output);
		Scenes.Register();
	}

	protected void Start(string scene, params string[] commands) {
		Engine.Start(scene);
		Do(commands);
	}

	protected static void Do(params string[] commands) {
		foreach (string c in commands)
			Host.Do(c);
	}

	/// <summary>
	/// What was printed since the last call.
	/// </summary>
	protected string Printed() {
		string s = output.ToString();
		output.GetStringBuilder().Clear();
		return s;
	}

	protected static T Get<T>(string name) {
		return Engine.Find(name).GetComponent<T>();
	}

	protected static string Text(string name) {
		return Get<Text>(name).text;
	}

	protected static bool Shown(string name) {
		return Engine.Find(name) != null;
	}

	protected static string Scene() {
		return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
	}

	protected static int Count(string name) {
		return Engine.Active().Count(g => g.name == name);
	}
}
