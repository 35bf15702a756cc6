// The host's scene builders: on sceneLoaded each builds its scene's objects from the game's own components,
// with the inspector values, arrays, prefabs and animation events the scene would hold, then wires the rest.
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes {

	public static void Register(){
		SceneManager.sceneLoaded -= OnLoaded;
		SceneManager.sceneLoaded += OnLoaded;
	}

	static void OnLoaded(Scene scene, LoadSceneMode mode){
		switch (scene.name) {
		case "Logos": Logos (); break;
		case "Intro": Intro (); break;
		case "MenuScene": MenuScene (); break;
		case "Story": Story (); break;
		case "Credits": Credits (); break;
		case "CharacterSelection": CharacterSelection (); break;
		case "Market": Market (); break;
		case "Level": Level (); break;
		}
	}

	static partial void Logos();
	static partial void Intro();
	static partial void MenuScene();
	static partial void Story();
	static partial void Credits();
	static partial void CharacterSelection();
	static partial void Market();
	static partial void Level();

	// A new GameObject under parent (or at the root), with an optional tag.
	public static GameObject Obj(string name, Transform parent = null, string tag = null){
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.SetParent (parent, false);
		if (tag != null) go.tag = tag;
		return go;
	}

	// A new GameObject holding a component of type T.
	public static T Add<T>(string name, Transform parent = null, string tag = null) where T : Component {
		return Obj (name, parent, tag).AddComponent<T> ();
	}
}
