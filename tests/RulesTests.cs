/*
 * checks game rules one at a time: the hp cap and floor, which level counts as reached, where a
 * time is recorded, when a timed event enters and ends, how times print, and that friend codes are
 * a fixed list without the player's own.
 */
using UnityEngine;
using Xunit;

public class RulesTests {
	class CountingEvent : BBaseEvent {
		public int Entered;

		public CountingEvent( float delay, float lastTime ) : base( EType.Xffect, delay, lastTime ) {
		}

		public override void OnEnter() {
			Entered++;
		}
	}

	[Fact]
	public void HpStaysWithinThreeOrFiveAndRestores() {
		PlayerData data = new PlayerData();
		data.RestoreHp();
		// without IsHpFull adding stops at 3, and four hits from 3 stop at 0.
		data.AddHp();
		Assert.Equal( 3, data.LevelHp );
		for( int i = 0; i < 4; ++i ) {
			data.ReduceHp();
		}
		Assert.Equal( 0, data.LevelHp );

		// IsHpFull raises the cap to 5.
		data.IsHpFull = true;
		data.AddHp();
		data.RestoreHp();
		data.AddHp();
		Assert.Equal( 5, data.LevelHp );
	}

	[Fact]
	public void LevelProgressIsTheLastRecordedOfTheTwelveLevels() {
		PlayerData data = new PlayerData();
		for( int i = 0; i < PlayerData.LEVEL_COUNT; ++i ) {
			data.LevelRecords[i] = -1f;
		}
		Assert.Equal( -1, data.FindCurLevelProgress() );

		data.LevelRecords[0] = 20f;
		// 0 counts as a record and -1 as none; entry 13 lies past the counted levels, so 4 is
		// expected.
		data.LevelRecords[4] = 0f;
		data.LevelRecords[13] = 9f;
		Assert.Equal( 4, data.FindCurLevelProgress() );
	}

	[Fact]
	public void RecordRefreshGoesToTheSelectedLevel() {
		TestGame.Boot();
		GameManager.GUIMgr.MenuUI.GUISelectedLevel.CurSelectLevelIndex = 5;
		TestGame.PData.RefreshCurRecord( 31.5f );
		Assert.Equal( 31.5f, TestGame.PData.LevelRecords[5] );
		Assert.Equal( -1f, TestGame.PData.LevelRecords[0] );
	}

	[Fact]
	public void EventEntersOnceAfterItsDelayAndEndsAfterItsTime() {
		EngineLoop.Reset();
		EventManager events = new EventManager();
		CountingEvent e = new CountingEvent( 0.1f, 0.2f );
		events.AddEvent( e );

		for( int i = 0; i < 4; ++i ) {
			EngineLoop.Step();
			events.Update();
		}
		// four frames must fall short of the 0.1 s delay and nine must pass it.
		Assert.Equal( 0, e.Entered );

		for( int i = 0; i < 5; ++i ) {
			EngineLoop.Step();
			events.Update();
		}
		Assert.Equal( 1, e.Entered );
		Assert.False( e.IsDone );

		EngineLoop.Run( 0.2f );
		events.Update();
		Assert.True( e.IsDone );
		Assert.Equal( 1, e.Entered );
	}

	[Fact]
	public void TimeIsWrittenInSecondsWithOneDecimal() {
		// 12.39 gives 12.3, so the tenth is cut, not rounded.
		Assert.Equal( "12.3", GameTools.TimeToString( 12.39f ) );
		Assert.Equal( "0.0", GameTools.TimeToString( 0f ) );
	}

	[Fact]
	public void FriendCodesAreTheSameListEverywhereAndNotMine() {
		FriendCode codes = TestGame.Boot().FCode;
		string other = codes.Codes[1234];
		Assert.NotEqual( TestGame.PData.Fcode, other );
		Assert.True( codes.IsValidCode( other ) );
		Assert.False( codes.IsValidCode( TestGame.PData.Fcode ) );
		Assert.False( codes.IsValidCode( "NOCODE" ) );

		// a second boot wipes the save but gives the same code at 1234.
		Assert.Equal( other, TestGame.Boot().FCode.Codes[1234] );
	}
}
