using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// the stand-ins hold static state: one test at a time
[assembly: CollectionBehavior( DisableTestParallelization = true )]

// starts the game as the host does, on a fresh save file
public static class TestGame {
	public static readonly string PrefsFile = Path.Combine( Path.GetTempPath(), "rolling-tests-prefs.txt" );

	public static GameManager Boot( bool keepSave = false ) {
		EngineLoop.Reset();
		PlayerPrefs.FilePath = PrefsFile;
		if( !keepSave ) {
			PlayerPrefs.DeleteAll();
		}
		SceneManager.SceneBuilder = Scenes.BuildLevel;
		Scenes.BuildBoot();
		EngineLoop.Run( 1f );
		return GameManager.Instance;
	}

	public static PlayerData PData {
		get { return GameManager.Instance.PData; }
	}

	public static void Tap( string name ) {
		Assert.True( Scenes.Tap( name ), "not on screen: " + name );
		EngineLoop.Run( 0.4f );
	}
}
