// Stand-in for the Google Analytics plugin: one object kept through scene loads that keeps and prints
// each screen it is told of. Nothing leaves the machine.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {
	public static GoogleAnalytics instance;
	public readonly List<string> screens = new List<string>();

	void Awake() {
		if (instance) {
			DestroyImmediate(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void LogScreen(string title) {
		screens.Add(title);
		print("Analytics: " + title);
	}
}
