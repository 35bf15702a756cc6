using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine stand-in with the host's scene builders registered, in English.
public abstract class GameTest {
	protected GameTest(){
		StandIn.Reset ();
		WarcherGame.currentLanguage = WarcherGame.ENGLISH;
		Scenes.Register ();
	}

	// Loads a scene as the game would and runs its first frame.
	protected static void Load(string scene){
		StandIn.LoadScene (scene);
		StandIn.Step (1f / 60);
	}
}
