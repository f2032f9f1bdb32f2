/*
 * drives the shop through TestGame taps: buying every item with gems, being refused when short of
 * gems, and crediting real-money products only when the purchase callback reports them. Two tests
 * reboot with the save kept to check that purchases and gems persist.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests {
	/// <summary>
	/// Items and Prices are parallel, so Prices[i] is the gem cost of Items[i], 48 gems in all.
	/// </summary>
	static readonly string[] Items = { "BuyCat1", "BuyCat3", "BuyFullHp", "BuyFullStage", "RemoveADs" };
	static readonly int[] Prices = { 12, 12, 6, 12, 6 };

	static bool AllBought( PlayerData data ) {
		return data.Cat1Available && data.Cat3Available && data.IsHpFull && data.IslevelUnlocked && data.IsADRemoved;
	}

	[Fact]
	public void ItemsCostTheirGemsAndStayBought() {
		TestGame.Boot();
		TestGame.PData.GemsCount = 50;
		TestGame.Tap( "BuyGems" );
		NGStorePanel store = TestGame.Menu.GUIStore;
		Assert.True( store.GemsContainer.activeSelf );
		TestGame.Tap( "ItemsTab" );
		Assert.False( store.GemsContainer.activeSelf );
		int gems = 50;
		for( int i = 0; i < Items.Length; ++i ) {
			TestGame.Tap( Items[i] );
			gems -= Prices[i];
			Assert.Equal( gems, TestGame.PData.GemsCount );
			Assert.False( Scenes.CanTap( Items[i] ) );
		}
		// 50 gems minus the 48 spent leaves 2.
		Assert.Equal( "2", TestGame.Menu.Gems.Count.text );
		TestGame.Tap( "GemsTab" );
		Assert.True( store.GemsContainer.activeSelf );
		TestGame.Tap( "StoreClose" );
		Assert.False( store.gameObject.activeSelf );
		// a bought cat can be picked and then played.
		TestGame.Tap( "Cat3" );
		Assert.True( Scenes.CanTap( "Play" ) );

		Assert.True( AllBought( TestGame.Boot( true ).PData ) );
		Assert.Equal( 2, TestGame.PData.GemsCount );
		TestGame.Tap( "Store" );
		TestGame.Tap( "ItemsTab" );
		// after a reboot no item is offered again.
		Assert.DoesNotContain( Items, Scenes.CanTap );
	}

	[Fact]
	public void ShortOfGemsAnItemShowsItsPriceAndStaysUnbought() {
		TestGame.Boot();
		// 5 gems is below the cheapest price of 6, so every item is refused and the dialog shows
		// its price as x6 or x12.
		TestGame.PData.GemsCount = 5;
		TestGame.Tap( "Store" );
		TestGame.Tap( "ItemsTab" );
		for( int i = 0; i < Items.Length; ++i ) {
			TestGame.Tap( Items[i] );
			Assert.Equal( "Not enough gems!", TestGame.Dialog );
			Assert.Equal( "x" + Prices[i], GameManager.GUIMgr.GUIDlg.GemLabel.text );
			TestGame.Tap( "InfoOK" );
		}
		Assert.Equal( 5, TestGame.PData.GemsCount );
		Assert.False( TestGame.PData.Cat1Available || TestGame.PData.Cat3Available || TestGame.PData.IsHpFull || TestGame.PData.IslevelUnlocked || TestGame.PData.IsADRemoved );
	}

	[Fact]
	public void RealMoneyCreditsOnlyABoughtProduct() {
		TestGame.Boot();
		TestGame.Tap( "Store" );
		TestGame.Tap( "Pay5" );
		TestGame.Tap( "Pay6" );
		TestGame.Tap( "Pay7" );
		// tapping the pay buttons alone credits nothing; only onProductBought does.
		Assert.Equal( 0, TestGame.PData.GemsCount );
		Assert.False( TestGame.PData.IsADRemoved );

		TestGame.Menu.GUIStore.onProductBought( new Product( "new_buy_100gems" ) );
		TestGame.Menu.GUIStore.onProductBought( new Product( "new_remove_ad" ) );
		EngineLoop.Run( 0.1f );
		// the 100 gems product credits 100, and the label shows it once frames have run.
		Assert.Equal( "100", TestGame.Menu.Gems.Count.text );
		Assert.False( Scenes.CanTap( "Pay7" ) );
		PlayerData saved = TestGame.Boot( true ).PData;
		Assert.Equal( 100, saved.GemsCount );
		Assert.True( saved.IsADRemoved );
	}
}
