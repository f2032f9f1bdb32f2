/*
 * xUnit facts that play the game's levels through the test harness. Each fact starts from
 * TestGame.Boot and most enter a level with PlayLevel; simulated time then advances through
 * EngineLoop.Run or RunUntil between taps, key presses and touches. The asserts read results back
 * through GameManager.Instance, its GUIMgr panels and TestGame.PData, checking HP, gems, records,
 * dialogs and the game state after each step. A call to Boot(true) follows actions whose effect
 * has to outlast a restart, and the fact then reads the saved value. The two private helpers near
 * the end chain a finish, or a retry, for the rating fact.
 */
using UnityEngine;
using Xunit;

public class LevelTests {
	static GameManager Game {
		get { return GameManager.Instance; }
	}

	/// <summary>
	/// The player's world position, read again on every access so each assert sees where the ball
	/// is after the latest run.
	/// </summary>
	static Vector3 Ball {
		get { return Game.Player.transform.position; }
	}

	/// <summary>
	/// The fade panel has to be up right after the tap, before any time has run. Then the level
	/// loads and the countdown has to hold the game clock at 0.
	/// </summary>
	[Fact]
	public void PlayFadesInTheLevelAndCountsDownToGo() {
		TestGame.Boot();
		TestGame.Tap( "Play" );
		Assert.True( GameManager.GUIMgr.GUIFadePanel.gameObject.activeSelf );
		TestGame.RunUntil( () => TestGame.Scene == "Level1", 1f );
		NGHpMgr hp = GameManager.GUIMgr.GUIHpMgr;
		// A fresh player shows three HP icons, so the fourth stays hidden.
		Assert.True( hp.Hp3.Front.gameObject.activeSelf );
		Assert.False( hp.Hp4.Front.gameObject.activeSelf );
		// Level1 keeps the time limit bar hidden; the training fact further down does use it.
		Assert.False( GameManager.GUIMgr.GameUI.TimeLimit.gameObject.activeSelf );

		UILabel number = GameManager.GUIMgr.GUIGo.Number;
		foreach( string n in new[] { "3", "2", "1" } ) {
			// The countdown label steps through 3, 2 and 1, each within 1.5 s, and game time stays
			// exactly 0 through all three steps.
			TestGame.RunUntil( () => number.text == n, 1.5f );
			Assert.Equal( 0f, Game.GameTime );
		}
		TestGame.WaitForGo();
		Assert.False( GameManager.GUIMgr.GUIGo.gameObject.activeSelf );
		EngineLoop.Run( 1.3f );
		// The last argument is xUnit's decimal precision, so 1.3 s of running must round to 1.3 at
		// one place.
		Assert.Equal( 1.3f, Game.GameTime, 1 );
		NGTick tick = GameManager.GUIMgr.GameUI.Tick;
		// The two tick labels together spell the elapsed time, so joined they must read 1.3.
		Assert.Equal( "1.3", tick.T1.text + tick.T2.text );
	}

	/// <summary>
	/// Holding a key ramps the input instead of jumping to it. The ball's drag comes from the
	/// selected cat's stats.
	/// </summary>
	[Fact]
	public void KeysAndPadsRollTheBallWithTheCatsStats() {
		TestGame.Boot();
		TestGame.PlayLevel();
		NGInputController input = GameManager.GUIMgr.GUIInputController;
		TestGame.Keys( 1, 0 );
		EngineLoop.Run( 0.5f );
		// After 0.5 s of holding x at 1, the input reads about 0.5. After a further second it
		// reads exactly 1 and the ball is past x = 1.
		Assert.Equal( 0.5f, input.CurrentInput.x, 1 );
		EngineLoop.Run( 1f );
		Assert.Equal( 1f, input.CurrentInput.x );
		Assert.True( Ball.x > 1f );
		// Compared to three decimals.
		Assert.Equal( 0.4f, Game.Player.Rigid.drag, 3 );

		TestGame.Keys( 0, 0 );
		// With the keys released, the on-screen up pad alone must drive the input above 0.9 in 1.5
		// s and move the ball past z = 1.
		Assert.True( Scenes.HoldPad( "up" ) );
		EngineLoop.Run( 1.5f );
		Assert.True( input.CurrentInput.y > 0.9f );
		Assert.True( Ball.z > 1f );
	}

	/// <summary>
	/// A plain 1 s forward run gives the reference speed. The speed-up item has to beat that speed
	/// by 20%.
	/// </summary>
	[Fact]
	public void ItemsSpeedUpFireAndHealAndComeBack() {
		TestGame.Boot();
		TestGame.PlayLevel();
		Rigidbody ball = Game.Player.Rigid;
		TestGame.Keys( 0, 1 );
		EngineLoop.Run( 1f );
		float plain = ball.velocity.z;
		TestGame.Keys( 0, 0 );
		TestGame.Tap( "NextCheckPoint" );
		ItemTrigger speed = Object.FindObjectOfType< ItemTrigger >(); // the first: speed up
		Assert.True( Scenes.Touch( "ItemSpeedUp" ) );
		TestGame.Keys( 0, 1 );
		EngineLoop.Run( 1f );
		TestGame.Keys( 0, 0 );
		// Speed-up scales the same 1 s run's forward speed by 1.2; for example, 5 becomes 6,
		// checked to one decimal.
		Assert.Equal( plain * 1.2f, ball.velocity.z, 1 );
		Assert.True( Scenes.Touch( "ItemFireBall" ) );
		EngineLoop.Run( 0.1f );
		// 0.1 s after the fire ball touch, both item effects are playing and the used speed item
		// has hidden itself.
		Assert.True( TestGame.Fx( "speed_up" ) && TestGame.Fx( "fire_ball" ) );
		Assert.False( speed.gameObject.activeSelf );

		TestGame.Fall();
		// The fall brings the used item back and costs one HP, so 3 becomes 2.
		Assert.True( speed.gameObject.activeSelf );
		Assert.Equal( 2, TestGame.PData.LevelHp );
		Assert.True( Scenes.Touch( "ItemHeal" ) );
		EngineLoop.Run( 0.5f );
		// Heal restores HP to 3 and makes the third icon fully opaque again.
		Assert.Equal( 3, TestGame.PData.LevelHp );
		Assert.Equal( 1f, GameManager.GUIMgr.GUIHpMgr.Hp3.Front.alpha );
		Assert.True( TestGame.Fx( "heal" ) );
	}

	/// <summary>
	/// Each hazard is found by type before anything changes, and the ground's start rotation is
	/// stored to compare after the revert.
	/// </summary>
	[Fact]
	public void HazardsActAndRevertWhenTheBallIsBack() {
		TestGame.Boot();
		TestGame.PlayLevel();
		FallingGround ground = Object.FindObjectOfType< FallingGround >();
		FlashObj2 flash = Object.FindObjectOfType< FlashObj2 >();
		Breakable breakable = Object.FindObjectOfType< Breakable >();
		Switch button = Object.FindObjectOfType< Switch >();
		FlashBridge bridge = Object.FindObjectOfType< FlashBridge >();
		Collider dissolve = Object.FindObjectOfType< DissolveObj >().Collide;
		Material scroll = Object.FindObjectOfType< TextureScroll >().Mat;
		Transform rotate = Object.FindObjectOfType< RotateConst >().transform;
		Vector3 groundRotation = ground.transform.eulerAngles;

		foreach( string part in new[] { "FallingGround", "FlashObj2", "FireBallTrigger", "Switch" } ) {
			// Touch has to find each named part, or the assert fails.
			Assert.True( Scenes.Touch( part ) );
		}
		TestGame.Tap( "FlashBridge" );
		// A rotation forced to 90° about y has to read 0 again after 0.2 s.
		rotate.rotation = Quaternion.Euler( 0, 90, 0 );
		EngineLoop.Run( 0.2f );
		Assert.Equal( 0f, rotate.eulerAngles.y );
		Assert.True( scroll.GetTextureOffset( "_MainTex" ).y > 5f );
		Assert.False( breakable.gameObject.activeSelf );
		// The pressed button sinks to y = -0.1, checked to three decimals.
		Assert.Equal( -0.1f, button.transform.position.y, 3 );
		Assert.False( flash.VisualObj.activeSelf );
		Assert.False( flash.GetComponent< MeshRenderer >().enabled );
		Assert.True( bridge.Obj.activeSelf );
		Assert.False( bridge.Shell.activeSelf );
		// The dissolving collider becomes a trigger within 4 s and solid again within 2 s more.
		TestGame.RunUntil( () => dissolve.isTrigger, 4f );
		TestGame.RunUntil( () => !dissolve.isTrigger, 2f );
		Assert.True( ground.transform.position.y < -1f );
		// The ground has dropped below y = -1 and then hides within 3 s.
		TestGame.RunUntil( () => !ground.gameObject.activeSelf, 3f );

		// One fall has to revert every hazard. The ground is back at (0, -0.5, 25) with its start
		// rotation, the broken and flashing parts show again, the button is back at 0 and the
		// bridge object is hidden.
		TestGame.Fall();
		Assert.True( ground.gameObject.activeSelf );
		Assert.Equal( new Vector3( 0f, -0.5f, 25f ), ground.transform.position );
		Assert.Equal( groundRotation, ground.transform.eulerAngles );
		Assert.True( breakable.gameObject.activeSelf );
		Assert.Equal( 0f, button.transform.position.y );
		Assert.True( flash.VisualObj.activeSelf );
		Assert.False( bridge.Obj.activeSelf );
	}

	/// <summary>
	/// One gem covers exactly one revival, so the second revival in the loop has to be paid for by
	/// the video.
	/// </summary>
	[Fact]
	public void AFallCostsAnHpAndAtNoneTheRevivalDialogOffersGemVideoOrMenu() {
		TestGame.Boot();
		TestGame.PData.GemsCount = 1;
		TestGame.PlayLevel();
		TestGame.Keys( 0, 1 );
		EngineLoop.Run( 1f );
		TestGame.Keys( 0, 0 );
		Assert.True( Scenes.Touch( "DeadZone" ) );
		EngineLoop.Run( 0.2f );
		// The dead zone drops HP from 3 to 2 within 0.2 s and starts the transition.
		Assert.Equal( 2, TestGame.PData.LevelHp );
		Assert.True( GameManager.GUIMgr.GUITransition.gameObject.activeSelf );
		EngineLoop.Run( 0.8f );
		// After 0.8 s more, the ball is back at the start, 0.5 above the origin.
		Assert.Equal( new Vector3( 0f, 0.5f, 0f ), Ball );

		foreach( string answer in new[] { "ReviveOK", "Video" } ) {
			// Falls repeat until the dialog appears at 0 HP. On the first pass HP is 2, so two
			// falls are needed; after a revival it is 3, so three are needed.
			while( TestGame.Dialog == null ) {
				TestGame.Fall();
			}
			Assert.Equal( "Revive for one gem?", TestGame.Dialog );
			// The revival dialog pauses the game.
			Assert.Equal( GameManager.EGameState.Pause, Game.mState );
			TestGame.Tap( answer );
			EngineLoop.Run( 1f );
			// Both answers refill HP to 3 and resume play. The gems stay 0 both times, because OK
			// spends the single gem and the video spends none.
			Assert.Equal( 3, TestGame.PData.LevelHp );
			Assert.Equal( GameManager.EGameState.Game, Game.mState );
			Assert.Equal( 0, TestGame.PData.GemsCount );
		}

		// Three falls empty the refilled 3 HP again, and declining the revival leads back to the
		// menu.
		for( int i = 0; i < 3; ++i ) {
			TestGame.Fall();
		}
		TestGame.Tap( "ReviveNo" );
		TestGame.RunUntil( () => TestGame.Scene == "Menu", 2f );
		Assert.Equal( GameManager.EGameState.ManinMenu, Game.mState );
		// Leaving saves more than 3 s of replay time and a finished flag of 0; the -1 default
		// would show that the key was never written.
		Assert.True( PlayerPrefs.GetFloat( "Replay_Level1_Time" ) > 3f );
		Assert.Equal( 0, PlayerPrefs.GetInt( "Replay_Level1_Finished", -1 ) );
	}

	/// <summary>
	/// 29 gems is one short of the 30-gem full HP price that the dialog shows.
	/// </summary>
	[Fact]
	public void ShortOfGemsNeitherFullHpNorRevivalIsBought() {
		TestGame.Boot();
		TestGame.PData.GemsCount = 29;
		TestGame.PlayLevel();
		TestGame.Tap( "BuyHp" );
		Assert.Equal( "Not enough gems!", TestGame.Dialog );
		Assert.Equal( "x30", GameManager.GUIMgr.GUIDlg.GemLabel.text );
		TestGame.Tap( "InfoOK" );
		// Nothing was bought, so HP stays at 3 and not full.
		Assert.False( TestGame.PData.IsHpFull );
		Assert.Equal( 3, TestGame.PData.LevelHp );

		// With no gems the revival fails too, HP stays 0, and closing the info dialog goes back to
		// the menu.
		TestGame.PData.GemsCount = 0;
		for( int i = 0; i < 3; ++i ) {
			TestGame.Fall();
		}
		TestGame.Tap( "ReviveOK" );
		Assert.Equal( "Not enough gems!", TestGame.Dialog );
		Assert.Equal( 0, TestGame.PData.LevelHp );
		TestGame.Tap( "InfoOK" );
		TestGame.RunUntil( () => TestGame.Scene == "Menu", 2f );
	}

	/// <summary>
	/// Each NextCheckPoint tap moves the ball 20 further along z: first to 20, then to 40. Touching
	/// CheckPoint1 makes it the respawn, so the fall returns the ball to z = 20 even though it was
	/// last at 40.
	/// </summary>
	[Fact]
	public void TouchedCheckPointIsWhereTheBallComesBack() {
		TestGame.Boot();
		TestGame.PlayLevel();
		TestGame.Tap( "NextCheckPoint" );
		Assert.Equal( new Vector3( 0f, 0.5f, 20f ), Ball );
		TestGame.Tap( "NextCheckPoint" );
		Assert.Equal( new Vector3( 0f, 0.5f, 40f ), Ball );
		Assert.True( Scenes.Touch( "CheckPoint1" ) );
		TestGame.Fall();
		Assert.Equal( new Vector3( 0f, 0.5f, 20f ), Ball );
	}

	/// <summary>
	/// PlayLevel(13) opens Levelt1, which has a 60 s limit.
	/// </summary>
	[Fact]
	public void TrainingTimeRunsOutToTheDialogAndTheMenu() {
		TestGame.Boot();
		TestGame.PlayLevel( 13 );
		Assert.Equal( "Levelt1", TestGame.Scene );
		UISlider bar = GameManager.GUIMgr.GameUI.TimeLimit.GetComponent< UISlider >();
		EngineLoop.Run( 15f );
		// After 15 of 60 s the bar shows the share left: (60 - 15) / 60 = 0.75, checked to two
		// decimals.
		Assert.Equal( 0.75f, bar.value, 2 );
		EngineLoop.Run( 45f );
		// 45 s more reaches the 60 s limit, which brings the time up dialog and pauses the game.
		Assert.Equal( "Time is up!", TestGame.Dialog );
		Assert.Equal( GameManager.EGameState.Pause, Game.mState );
		TestGame.Tap( "DlgMenu" );
		TestGame.RunUntil( () => TestGame.Scene == "Menu", 2f );
		Assert.True( TestGame.Menu.gameObject.activeSelf );
	}

	/// <summary>
	/// Game time set to 59.5 plus 1 s of running passes the 60 s limit, so the time up dialog is
	/// open for DlgRetry.
	/// </summary>
	[Fact]
	public void TimeUpRetryReloadsTheSameTrainingLevel() {
		TestGame.Boot();
		TestGame.PData.IslevelUnlocked = true;
		TestGame.PlayLevel( 14 );
		Game.GameTime = 59.5f;
		EngineLoop.Run( 1f );
		TestGame.Tap( "DlgRetry" );
		TestGame.WaitForGo();
		// The retry reloads the same training scene, counts as a second play and restarts the
		// clock below 1 s.
		Assert.Equal( "Levelt2", TestGame.Scene );
		Assert.Equal( 2, TestGame.PData.PlayedCount );
		Assert.True( Game.GameTime < 1f );
	}

	/// <summary>
	/// Two seconds of play give a run time to record. Within 0.4 s of touching Finish, the ball is
	/// hidden and the cat plays its finish animation.
	/// </summary>
	[Fact]
	public void FinishDrawsTheCatInShowsTheBoardAndSavesTheRecord() {
		TestGame.Boot();
		TestGame.PlayLevel();
		EngineLoop.Run( 2f );
		Assert.True( Scenes.Touch( "Finish" ) );
		EngineLoop.Run( 0.4f );
		Assert.False( Game.Player.gameObject.activeSelf );
		Assert.Equal( "A_finish", Game.Cat.Cat2.CurrentState );
		Assert.True( TestGame.Fx( "finish_fireworks" ) );
		TestGame.RunUntil( () => GameManager.GUIMgr.GUIScoreBoard.gameObject.activeSelf, 2f );
		NGScoreBoard board = GameManager.GUIMgr.GUIScoreBoard;
		float time = Game.GameTime;
		// The board shows the run time in GameTools.TimeToString's format. A first clear of level
		// 1 counts as a new record.
		Assert.Equal( GameTools.TimeToString( time ), board.Time.text );
		Assert.Equal( "Stage\n1", board.StageLabel.text );
		Assert.Equal( "avatar2", board.Avatar.spriteName );
		Assert.True( board.RecordComp.NewRecord.activeSelf );
		EngineLoop.Run( 1.2f );
		// On a first play, no rating dialog follows 1.2 s later.
		Assert.Null( TestGame.Dialog );

		// BoardNext leads into Level2, and finishing there updates the stage label to 2.
		TestGame.Tap( "BoardNext" );
		TestGame.WaitForGo();
		Assert.Equal( "Level2", TestGame.Scene );
		TestGame.Finish();
		Assert.Equal( "Stage\n2", board.StageLabel.text );
		// After a reboot, the level 1 time is saved both in PData and in PlayerPrefs, and the menu
		// has moved on to Level 3.
		TestGame.Boot( true );
		Assert.Equal( time, TestGame.PData.LevelRecords[0] );
		Assert.Equal( time, PlayerPrefs.GetFloat( "Replay_Level1_Time" ) );
		Assert.Equal( "Level 3", TestGame.Menu.GUISelectedLevel.Label.text );
	}

	/// <summary>
	/// The first run lasts about 1 s and the retried one about 2 s, so the second time is slower
	/// and the first stays the record.
	/// </summary>
	[Fact]
	public void ASlowerRunKeepsTheOldRecordAndShowsTheBest() {
		TestGame.Boot();
		TestGame.PlayLevel();
		EngineLoop.Run( 1f );
		TestGame.Finish();
		float best = Game.GameTime;
		TestGame.Tap( "BoardRetry" );
		TestGame.WaitForGo();
		EngineLoop.Run( 2f );
		TestGame.Finish();
		NGRecordComp record = GameManager.GUIMgr.GUIScoreBoard.RecordComp;
		Assert.False( record.NewRecord.activeSelf );
		// The record label shows the best time in TimeToString's format followed by "s".
		Assert.Equal( GameTools.TimeToString( best ) + "s", record.RecordLabel.text );
		Assert.Equal( best, TestGame.PData.LevelRecords[0] );
		TestGame.Tap( "BoardMenu" );
		TestGame.RunUntil( () => TestGame.Scene == "Menu", 2f );
		// The kept record survives a return to the menu and a reboot.
		Assert.Equal( best, TestGame.Boot( true ).PData.LevelRecords[0] );
	}

	const string Rate = "Do you like the game? Rate it!";

	// finishes the level: the dialog on the score board a moment later
	static string BoardDialog() {
		TestGame.Finish();
		EngineLoop.Run( 1.2f );
		return TestGame.Dialog;
	}

	/// <summary>
	/// Sets PlayedCount one below the wanted number, because the retry itself adds one play;
	/// Retry(4) leaves PlayedCount at 4.
	/// </summary>
	static void Retry( int plays ) {
		TestGame.PData.PlayedCount = plays - 1;
		TestGame.Tap( "BoardRetry" );
		TestGame.WaitForGo();
	}

	/// <summary>
	/// PlayedCount 2 plus this play makes 3, the first prompt; answering No declines it. Play 4
	/// gets no prompt and play 10 asks again, and OK marks the game reviewed.
	/// </summary>
	[Fact]
	public void RatingIsAskedAfterTheThirdAndTenthPlaysUnlessReviewed() {
		TestGame.Boot();
		TestGame.PData.PlayedCount = 2;
		TestGame.PlayLevel();
		Assert.Equal( Rate, BoardDialog() );
		TestGame.Tap( "No" );
		Retry( 4 );
		Assert.Null( BoardDialog() );
		Retry( 10 );
		Assert.Equal( Rate, BoardDialog() );
		TestGame.Tap( "OK" );
		Assert.True( TestGame.PData.Reviewed );
		// Both shown flags are cleared, so on play 11 only Reviewed keeps the prompt away.
		TestGame.PData.ShowedRating = TestGame.PData.ShowedRating2 = false;
		Retry( 11 );
		Assert.Null( BoardDialog() );
	}

	/// <summary>
	/// After one fall leaves 2 HP, 30 gems buy full HP. The gems drop to 0, HP rises to 5, and the
	/// third and fifth icons show.
	/// </summary>
	[Fact]
	public void FullHpInALevelCostsThirtyGems() {
		TestGame.Boot();
		TestGame.PData.GemsCount = 30;
		TestGame.PlayLevel();
		TestGame.Fall();
		TestGame.Tap( "BuyHp" );
		Assert.Equal( 0, TestGame.PData.GemsCount );
		Assert.Equal( 5, TestGame.PData.LevelHp );
		NGHpMgr hp = GameManager.GUIMgr.GUIHpMgr;
		Assert.Equal( 1f, hp.Hp3.Front.alpha );
		Assert.True( hp.Hp5.Front.gameObject.activeSelf );
		// Pausing and then CancelHp must return to the Game state, and full HP has to survive a
		// reboot.
		Game.Pause();
		TestGame.Tap( "CancelHp" );
		Assert.Equal( GameManager.EGameState.Game, Game.mState );
		Assert.True( TestGame.Boot( true ).PData.IsHpFull );
	}

	/// <summary>
	/// Ground and Water are touched together, so dust, ripple and splash all play within 0.1 s.
	/// </summary>
	[Fact]
	public void EffectsFollowTheBall() {
		TestGame.Boot();
		TestGame.Tap( "Play" );
		TestGame.RunUntil( () => TestGame.Fx( "cat_run" ), 1f );
		TestGame.WaitForGo();
		Assert.True( Scenes.Touch( "Ground" ) );
		Assert.True( Scenes.Touch( "Water" ) );
		EngineLoop.Run( 0.1f );
		Assert.True( TestGame.Fx( "dust" ) && TestGame.Fx( "ripple" ) && TestGame.Fx( "water_splash" ) );

		UISpriteAnimation bubble = Object.FindObjectOfType< NGEmotion >().EmotionGUI;
		TestGame.Keys( 0, 1 );
		// Holding forward has to bring up the thrill emotion bubble within 3 s.
		TestGame.RunUntil( () => bubble.gameObject.activeSelf && bubble.namePrefix == "thrill", 3f );
		TestGame.Keys( 0, 0 );

		TestGame.Tap( "NextCheckPoint" );
		TestGame.Tap( "Ghost" );
		// After a checkpoint jump, the ghost plays Ghost2, keeps Ghost1 hidden and sits exactly at
		// the ball's position.
		GhostPlayer ghost = Object.FindObjectOfType< GhostPlayer >();
		Assert.True( ghost.Ghost2.IsPlaying );
		Assert.False( ghost.Ghost1.gameObject.activeSelf );
		Assert.Equal( Ball, ghost.transform.position );

		// The effect manager is reset first, so the cat_run check after the dead zone cannot be
		// met by the run played at the start.
		GameManager.EffectMgr.Reset();
		Assert.True( Scenes.Touch( "DeadZone" ) );
		EngineLoop.Run( 0.1f );
		Assert.True( GameManager.GUIMgr.GUITransition.gameObject.activeSelf && TestGame.Fx( "cat_run" ) );
	}

	/// <summary>
	/// TT is the default control. Tapping TS and Sound sets control type 1 and turns sound off, so
	/// closing the config writes no sound line.
	/// </summary>
	[Fact]
	public void SettingsSaveControlsAndSoundAndPauseRetryOrLeaveALevel() {
		TestGame.Boot();
		TestGame.Tap( "Config" );
		Assert.True( GameManager.GUIMgr.MenuUI.GUIConfig.TT.value );
		TestGame.Tap( "TS" );
		TestGame.Tap( "Sound" );
		Assert.DoesNotContain( "sound:", TestGame.Output( () => TestGame.Tap( "ConfigClose" ) ) );
		Assert.Equal( 1, TestGame.PData.ControllerType );

		// Both settings survive a reboot. With type 1, the S_S input controller is the one in use
		// and its up pad works.
		TestGame.Boot( true );
		Assert.False( TestGame.PData.SoundOn );
		Assert.DoesNotContain( "sound:", TestGame.Output( () => TestGame.Tap( "Store" ) ) );
		TestGame.Tap( "StoreClose" );
		TestGame.PlayLevel();
		Assert.Same( GameManager.GUIMgr.GUIInputController_S_S, GameManager.GUIMgr.GUIInputController );
		Assert.True( Scenes.HoldPad( "up" ) );

		TestGame.Tap( "Pause" );
		Assert.Equal( GameManager.EGameState.Pause, Game.mState );
		// While paused, 1 s of running leaves game time unchanged; ConfigClose resumes play and
		// the clock moves again.
		float paused = Game.GameTime;
		EngineLoop.Run( 1f );
		Assert.Equal( paused, Game.GameTime );
		TestGame.Tap( "ConfigClose" );
		Assert.Equal( GameManager.EGameState.Game, Game.mState );
		Assert.True( Game.GameTime > paused );

		TestGame.Tap( "Pause" );
		// ConfigRetry asks for confirmation first, and OK counts a second play.
		TestGame.Tap( "ConfigRetry" );
		Assert.Equal( "Retry this level?", TestGame.Dialog );
		TestGame.Tap( "OK" );
		TestGame.WaitForGo();
		Assert.Equal( 2, TestGame.PData.PlayedCount );

		TestGame.Tap( "Pause" );
		// ConfigMenu asks as well, and OK returns the game to the main menu state.
		TestGame.Tap( "ConfigMenu" );
		Assert.Equal( "Back to the menu?", TestGame.Dialog );
		TestGame.Tap( "OK" );
		TestGame.RunUntil( () => TestGame.Scene == "Menu", 2f );
		Assert.Equal( GameManager.EGameState.ManinMenu, Game.mState );
	}
}
