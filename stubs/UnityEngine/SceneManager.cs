// Stands in for UnityEngine.SceneManagement: the active scene's name, loads at the end of the frame, the sceneLoaded event.
using System;

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }

	public struct Scene {
		internal string n;
		public string name { get { return n; } }
	}

	public static class SceneManager {
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static Scene GetActiveScene(){ return new Scene { n = Loop.scene }; }
		public static void LoadScene(string sceneName){ Loop.loadName = sceneName; Loop.loadOp = null; }
		public static AsyncOperation LoadSceneAsync(string sceneName){ var op = new AsyncOperation(); Loop.loadName = sceneName; Loop.loadOp = op; return op; }
		internal static void Raise(string name){ sceneLoaded?.Invoke(new Scene { n = name }, LoadSceneMode.Single); }
	}
}
