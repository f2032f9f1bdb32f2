using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// the stand-ins hold static state: one test at a time
[assembly: CollectionBehavior( DisableTestParallelization = true )]

// starts the game as the host does, on a fresh save file, and plays it as the host's commands would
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

	public static NGMenuUI Menu {
		get { return GameManager.GUIMgr.MenuUI; }
	}

	public static string Scene {
		get { return SceneManager.GetActiveScene().name; }
	}

	// the open dialog's text, null when none is open
	public static string Dialog {
		get {
			NGDialogue dlg = GameManager.GUIMgr.GUIDlg;
			return dlg.gameObject.activeSelf ? dlg.Label.text : null;
		}
	}

	public static bool Fx( string name ) {
		return GameManager.EffectMgr.GetEffect( name ).IsPlaying;
	}

	public static void Tap( string name ) {
		Assert.True( Scenes.Tap( name ), "not on screen: " + name );
		EngineLoop.Run( 0.4f );
	}

	public static void RunUntil( Func< bool > done, float seconds ) {
		for( float t = 0f; !done(); t += EngineLoop.FrameTime ) {
			Assert.True( t < seconds, "still waiting after " + seconds + " s" );
			EngineLoop.Step();
		}
	}

	// level 1..16 from the level selector
	public static void PickLevel( int level ) {
		Tap( "SelectLevel" );
		Tap( "S" + ( ( level + 3 ) / 4 ) );
		Tap( "Lv" + level );
	}

	// waits for a level to load and its countdown to end
	public static void WaitForGo() {
		GameObject go = GameManager.GUIMgr.GUIGo.gameObject;
		RunUntil( () => go.activeSelf, 2f );
		RunUntil( () => !go.activeSelf && GameManager.Instance.mState == GameManager.EGameState.Game, 8f );
	}

	// taps Play (on the picked level) and waits through the fade and the countdown
	public static void PlayLevel( int level = 0 ) {
		if( level > 0 ) {
			PickLevel( level );
		}
		Tap( "Play" );
		WaitForGo();
	}

	// holds the arrow keys as the host's key command does
	public static void Keys( float h, float v ) {
		Input.SetTouches();
		Application.isEditor = true;
		Input.SetAxes( h, v );
	}

	public static void Finish() {
		Assert.True( Scenes.Touch( "Finish" ) );
		RunUntil( () => GameManager.GUIMgr.GUIScoreBoard.gameObject.activeSelf, 3f );
	}

	// the ball falls into the kill zone and is brought back
	public static void Fall() {
		Assert.True( Scenes.Touch( "DeadZone" ) );
		EngineLoop.Run( 1f );
	}

	// what the game prints (sounds, opened pages) meanwhile
	public static string Output( Action action ) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut( output );
		try {
			action();
		} finally {
			Console.SetOut( console );
		}
		return output.ToString();
	}
}
