// Stand-in for Unity's PlayerPrefs, Resources and Ping (UnityEngine): preferences in a file under
// persistentDataPath, resources the host registered or text files under the copied Resources/ folder,
// and a real ICMP ping in the background.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace UnityEngine {
	/// <summary>Int and string keys, written to persistentDataPath/PlayerPrefs.txt on each change.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load() {
			prefs.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				if (parts[0] == "i") prefs[parts[1]] = int.Parse(parts[2]);
				else prefs[parts[1]] = parts[2];
			}
		}
		static void Write() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> p in prefs) lines.Add((p.Value is int ? "i" : "s") + "\t" + p.Key + "\t" + p.Value);
			File.WriteAllLines(FilePath, lines);
		}

		public static int GetInt(string key) {
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}
		public static string GetString(string key) {
			object value;
			return prefs.TryGetValue(key, out value) && value is string ? (string)value : "";
		}
		public static void SetInt(string key, int value) {
			prefs[key] = value;
			Write();
		}
		public static void SetString(string key, string value) {
			prefs[key] = value;
			Write();
		}
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) {
			prefs.Remove(key);
			Write();
		}
		public static void DeleteAll() {
			prefs.Clear();
			Write();
		}
	}

	public static class Resources {
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		/// <summary>What the host registered under path (a GameObject's component when a component type is
		/// asked), else a text file Resources/path.* beside the program as a TextAsset, else null.</summary>
		public static Object Load(string path, Type systemTypeInstance) {
			Object asset;
			if (Engine.resources.TryGetValue(path, out asset)) {
				if (asset is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance)) return ((GameObject)asset).GetComponent(systemTypeInstance);
				return asset;
			}
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(file);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, Path.GetFileName(file) + ".*")) {
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f) };
			}
			return null;
		}
	}

	/// <summary>Pings the address in the background; isDone once a reply came.</summary>
	public sealed class Ping {
		volatile bool done;
		public Ping(string address) {
			// Its own thread, as Unity's ping runs off the main thread, so a busy thread pool can't hold it back.
			new Thread(() => {
				try {
					using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping()) {
						done = ping.Send(address, 2000).Status == System.Net.NetworkInformation.IPStatus.Success;
					}
				}
				catch (Exception) {
				}
			}) { IsBackground = true }.Start();
		}
		public bool isDone { get { return done; } }
	}
}
