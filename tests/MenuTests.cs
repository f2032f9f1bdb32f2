/*
 * xUnit facts for the main menu. Each boots the game, taps buttons by name and checks labels,
 * sprite names, open panels and dialogs. Saves, records and gem counts are set directly in PData
 * or PlayerPrefs to set up a case. Boot(true) follows any action whose effect has to outlast a
 * restart. TestGame.Output wraps taps whose written text is checked, which covers links and sound.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// A first boot shows 0 gems, the cat Kitty and level 1. The friend code it gets comes from the
	/// game's own code list.
	/// </summary>
	[Fact]
	public void FirstStartMakesAPlayerAndTheSecondFindsItsSave() {
		GameManager game = TestGame.Boot();
		NGMenuUI menu = TestGame.Menu;
		Assert.Equal( "0", menu.Gems.Count.text );
		Assert.Equal( "Kitty", menu.GUICatSelector.CatName.Name.text );
		Assert.True( menu.GUICatSelector.MenuCat.Cat2.gameObject.activeSelf );
		Assert.Equal( "Level 1", menu.GUISelectedLevel.Label.text );
		Assert.Equal( "leve2", menu.GUISelectedLevel.LevelSprite.spriteName );
		string code = TestGame.PData.Fcode;
		Assert.Contains( code, game.FCode.Codes );

		// Keys written straight into PlayerPrefs set up a save with 7 gems and records for the
		// first three levels.
		PlayerPrefs.SetInt( "GemsCount", 7 );
		for( int i = 0; i < 3; ++i ) {
			PlayerPrefs.SetFloat( "LevelRecord" + i, 20f );
		}
		PlayerPrefs.Save();

		// The reboot keeps the same friend code and reads the written values, so the selection
		// moves on to Level 4.
		TestGame.Boot( true );
		Assert.Equal( code, TestGame.PData.Fcode );
		Assert.Equal( "7", TestGame.Menu.Gems.Count.text );
		Assert.Equal( "Level 4", TestGame.Menu.GUISelectedLevel.Label.text );
		Assert.Equal( "leve3", TestGame.Menu.GUISelectedLevel.LevelSprite.spriteName );
	}

	/// <summary>
	/// Cat1 shows the stats 0.8, 0.6 and 0.5 and the name Tom, and it becomes the level cat even
	/// though it is not owned. Play can't be tapped, and BuyCat opens the store.
	/// </summary>
	[Fact]
	public void ACatShowsItsStatsNameAndPlayOrBuy() {
		TestGame.Boot();
		NGCatSelector cats = TestGame.Menu.GUICatSelector;
		TestGame.Tap( "Cat1" );
		Assert.Equal( new[] { 0.8f, 0.6f, 0.5f }, new[] { cats.Speed.value, cats.Friction.value, cats.Drag.value } );
		Assert.Equal( "Tom", cats.CatName.Name.text );
		Assert.True( cats.MenuCat.Cat1.gameObject.activeSelf );
		Assert.False( cats.MenuCat.Cat2.gameObject.activeSelf );
		Assert.Equal( 1, TestGame.PData.LevelCatId );
		Assert.False( Scenes.CanTap( "Play" ) );
		TestGame.Tap( "BuyCat" );
		Assert.True( TestGame.Menu.GUIStore.gameObject.activeSelf );
		TestGame.Tap( "StoreClose" );

		// Kitty is owned, so Play comes back and BuyCat goes away.
		TestGame.Tap( "Cat2" );
		Assert.Equal( "Kitty", cats.CatName.Name.text );
		Assert.True( Scenes.CanTap( "Play" ) );
		Assert.False( Scenes.CanTap( "BuyCat" ) );
		// idling, the menu cat comes to the last of its idle animations too
		TestGame.RunUntil( () => cats.MenuCat.Cat2.CurrentState == "B_yawn", 300f );

		// S opens the help dialog for the speed stat.
		TestGame.Tap( "S" );
		Assert.Equal( "Speed: how fast the ball rolls.", TestGame.Dialog );
	}

	/// <summary>
	/// A record of 12.34 shows as 12.3. With only level 1 cleared, level 2 shows no record and
	/// level 3 is locked.
	/// </summary>
	[Fact]
	public void TheLevelSelectorShowsRecordsAndPicksALevel() {
		TestGame.Boot();
		TestGame.PData.LevelRecords[0] = 12.34f;
		TestGame.Tap( "SelectLevel" );
		NGLevels levels = TestGame.Menu.GUILevelSelector;
		NGChapter chapter = levels.Chapters[0].MyChapter;
		Assert.Equal( "12.3", chapter.ID0.RecordText.text );
		Assert.True( chapter.ID0.Record.activeSelf );
		Assert.True( chapter.ID1.NoRecords.activeSelf );
		Assert.True( chapter.ID2.Locked.activeSelf );

		// Picking Lv2 selects that level and closes the selector.
		TestGame.Tap( "Lv2" );
		Assert.False( levels.gameObject.activeSelf );
		Assert.Equal( "Level 2", TestGame.Menu.GUISelectedLevel.Label.text );

		// The index is 0-based, so level 13, shown as Training 1, is index 12. The training
		// chapter then shows a tick on its first entry.
		TestGame.PickLevel( 13 );
		Assert.Equal( "Training 1", TestGame.Menu.GUISelectedLevel.Label.text );
		Assert.Equal( 12, TestGame.Menu.GUISelectedLevel.CurSelectLevelIndex );

		TestGame.Tap( "SelectLevel" );
		Assert.True( levels.Chapters[3].MyChapter.ID0.Tick.activeSelf );
		TestGame.Tap( "LevelsClose" );
		Assert.False( levels.gameObject.activeSelf );
	}

	/// <summary>
	/// Eight cleared levels still leave Lv9 in chapter S3 locked. Without gems, the dialog offers
	/// the store; OK opens it, closes the selector and leaves the selection at index 0.
	/// </summary>
	[Fact]
	public void LockedLevelsSendToTheStoreOrUnlockAllForTwelveGems() {
		TestGame.Boot();
		for( int i = 0; i < 8; ++i ) {
			TestGame.PData.LevelRecords[i] = 20f;
		}
		TestGame.Tap( "SelectLevel" );
		TestGame.Tap( "S3" );
		Assert.True( TestGame.Menu.GUILevelSelector.Chapters[2].MyChapter.ID0.Locked.activeSelf );
		TestGame.Tap( "Lv9" );
		Assert.Equal( "Not enough gems. Go to the store?", TestGame.Dialog );
		TestGame.Tap( "OK" );
		Assert.True( TestGame.Menu.GUIStore.gameObject.activeSelf );
		Assert.False( TestGame.Menu.GUILevelSelector.gameObject.activeSelf );
		Assert.Equal( 0, TestGame.Menu.GUISelectedLevel.CurSelectLevelIndex );
		TestGame.Tap( "StoreClose" );

		// 12 gems is the unlock price: OK spends all of them, Lv9 becomes selectable, and the
		// unlock survives a reboot.
		TestGame.PData.GemsCount = 12;
		TestGame.Tap( "SelectLevel" );
		TestGame.Tap( "S3" );
		TestGame.Tap( "Lv9" );
		Assert.Equal( "Unlock all levels?", TestGame.Dialog );
		TestGame.Tap( "OK" );
		Assert.Equal( 0, TestGame.PData.GemsCount );
		Assert.Equal( "0", TestGame.Menu.Gems.Count.text );
		TestGame.Tap( "S3" );
		TestGame.Tap( "Lv9" );
		Assert.Equal( "Level 9", TestGame.Menu.GUISelectedLevel.Label.text );
		Assert.True( TestGame.Boot( true ).PData.IslevelUnlocked );
	}

	/// <summary>
	/// The page tap and two video taps together give 3 gems, and the page button can't be tapped a
	/// second time.
	/// </summary>
	[Fact]
	public void FreeGemsComeOnceFromThePageAndTheCodeAndFromEveryVideo() {
		TestGame.Boot();
		TestGame.Tap( "FreeGems" );
		Assert.Contains( "open: https://www.facebook.com/", TestGame.Output( () => TestGame.Tap( "FreeFB" ) ) );
		Assert.False( Scenes.CanTap( "FreeFB" ) );
		TestGame.Tap( "FreeYoutube" );
		TestGame.Tap( "FreeYoutube" );
		Assert.Equal( 3, TestGame.PData.GemsCount );

		TestGame.Tap( "FriendCode" );
		NGFriendCode panel = TestGame.Menu.GUIFreeGems.FriendCode;
		Assert.Equal( TestGame.PData.Fcode, panel.MyCode.text );
		// Any valid code from the game's list other than the player's own is accepted; it adds 10
		// gems, from 3 to 13.
		Scenes.ActiveInput().value = Array.Find( GameManager.Instance.FCode.Codes, c => c != TestGame.PData.Fcode );
		TestGame.Tap( "Submit" );
		Assert.Equal( "Friend code accepted!", TestGame.Dialog );
		Assert.Equal( "13", TestGame.Menu.GUIFreeGems.Gems.Count.text );
		TestGame.Tap( "InfoOK" );
		// Once a code is used, Submit stays off, and it is still off after a reboot. The page
		// button stays off as well.
		Assert.False( Scenes.CanTap( "Submit" ) );
		TestGame.Tap( "Back" );
		Assert.True( Scenes.CanTap( "FriendCode" ) );
		TestGame.Tap( "FreeGemsClose" );
		Assert.False( TestGame.Menu.GUIFreeGems.gameObject.activeSelf );
		Assert.Equal( "13", TestGame.Menu.Gems.Count.text );

		TestGame.Boot( true );
		Assert.Equal( 13, TestGame.PData.GemsCount );
		TestGame.Tap( "FreeGems" );
		Assert.False( Scenes.CanTap( "FreeFB" ) );
		TestGame.Tap( "FriendCode" );
		Assert.False( Scenes.CanTap( "Submit" ) );
	}

	/// <summary>
	/// An unknown code and the player's own code both bring the invalid dialog. No gems are given
	/// and Submit stays usable.
	/// </summary>
	[Fact]
	public void AnInvalidOrOwnFriendCodeGivesNothing() {
		TestGame.Boot();
		TestGame.Tap( "FreeGems" );
		TestGame.Tap( "FriendCode" );
		foreach( string code in new[] { "NOCODE", TestGame.PData.Fcode } ) {
			Scenes.ActiveInput().value = code;
			TestGame.Tap( "Submit" );
			Assert.Equal( "Invalid friend code!", TestGame.Dialog );
			TestGame.Tap( "InfoOK" );
		}
		Assert.Equal( 0, TestGame.PData.GemsCount );
		Assert.True( Scenes.CanTap( "Submit" ) );
	}

	/// <summary>
	/// Each link tap has to write an open: line for its page, matched by substring only.
	/// </summary>
	[Fact]
	public void LinksOpenTheirPagesAndRatingMarksReviewed() {
		TestGame.Boot();
		string opened = TestGame.Output( () => {
			TestGame.Tap( "FeedbackFB" );
			TestGame.Tap( "FeedbackYoutube" );
			TestGame.Tap( "MoreGames" );
		} );
		Assert.Contains( "open: https://www.facebook.com/rollingkitty", opened );
		Assert.Contains( "open: http://youtu.be/", opened );
		Assert.Contains( "open: https://www.taptap.com/app/58052", opened );

		// Rating from the score board marks the game reviewed, and the flag survives a reboot.
		TestGame.PlayLevel();
		TestGame.Finish();
		Assert.Contains( "open: https://www.taptap.com/app/63199", TestGame.Output( () => TestGame.Tap( "RateMe" ) ) );
		Assert.True( TestGame.Boot( true ).PData.Reviewed );
	}

	/// <summary>
	/// The first leaderboard row found has to read Tom, avatar2 and 12.3.
	/// </summary>
	[Fact]
	public void LeaderboardRowShowsNameCatAndTime() {
		TestGame.Boot();
		TestGame.Tap( "Leaderboard" );
		NGLeaderboardUnit row = UnityEngine.Object.FindObjectOfType< NGLeaderboardUnit >();
		Assert.Equal( "Tom", row.Title.text );
		Assert.Equal( "avatar2", row.Cat.spriteName );
		Assert.Equal( "12.3", row.UsedTime.text );
	}

	/// <summary>
	/// The EntityDatabase component on the GameManager has to be the same object that GameDatabase
	/// exposes. The loading icon reads 270° about z, checked to one decimal.
	/// </summary>
	[Fact]
	public void SmallWidgetsSpinCountDownAndRefresh() {
		TestGame.Boot();
		Assert.Same( GameManager.Instance.GetComponent< EntityDatabase >(), GameDatabase.EntityDB );
		TestGame.Tap( "Loading" );
		NGLoadingIdentifier loading = UnityEngine.Object.FindObjectOfType< NGLoadingIdentifier >();
		Assert.Equal( 270f, loading.transform.eulerAngles.z, 1 );

		TestGame.Tap( "D" );
		NGTickRevival tick = GameManager.GUIMgr.GUIDlg.Tick;
		tick.Activate();
		// After 1.5 s the revival tick shows 3, and after 4.1 s in all it hides itself.
		EngineLoop.Run( 1.5f );
		Assert.Equal( "3", tick.GetComponent< UILabel >().text );
		EngineLoop.Run( 2.6f );
		Assert.False( tick.gameObject.activeSelf );

		NGSelectedLevel selected = TestGame.Menu.GUISelectedLevel;
		// Index 15 is the fourth training level, since Training 1 is index 12: 15 - 12 + 1 = 4.
		selected.CurSelectLevelIndex = 15;
		selected.Refresh();
		Assert.Equal( "Training 4", selected.Label.text );
		Assert.Equal( "leve5", selected.LevelSprite.spriteName );
	}
}
