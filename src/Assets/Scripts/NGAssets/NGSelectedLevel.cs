/*
 * Holds the zero-based index of the level shown on the menu. Activate picks the level after the
 * saved progress, caps it at 11 when IslevelUnlocked is set and at 7 otherwise, then calls
 * Refresh. Refresh writes a localized label and a preview sprite from the 1-based number.
 */
using UnityEngine;
using System.Text;

public class NGSelectedLevel : MonoBehaviour
{
	public int CurSelectLevelIndex;
	public UILabel Label;

	public UISprite LevelSprite;

	public void Activate ()
	{
		// With progress 9 the index becomes 10. That stays 10 when unlocked but drops to 7 (level
		// 8) when locked.
		CurSelectLevelIndex = GameManager.Instance.PData.FindCurLevelProgress () + 1;

		if (GameManager.Instance.PData.IslevelUnlocked)
			CurSelectLevelIndex = Mathf.Clamp (CurSelectLevelIndex, 0, 11);
		else
			CurSelectLevelIndex = Mathf.Clamp (CurSelectLevelIndex, 0, 7);

		Refresh ();
	}

	public void Refresh ()
	{
		var curIndex = CurSelectLevelIndex + 1;

		if (curIndex <= 12) {
			Label.text = StringTable.GetString ("ui_level") + " " + curIndex.ToString ();
		} else {
			Label.text = StringTable.GetString ("ui_training") + " " + (curIndex - 12).ToString ();
		}

		// Several levels share a preview sprite. Numbers not listed, such as 9 and 10, fall
		// through to "leve9".
		if (curIndex == 1 || curIndex == 2 || curIndex == 13){
			LevelSprite.spriteName = "leve2";
		} else if (curIndex == 3 || curIndex == 4 || curIndex == 14) {
			LevelSprite.spriteName = "leve3";
		} else if (curIndex == 5 || curIndex == 8 || curIndex == 12 || curIndex == 16) {
			LevelSprite.spriteName = "leve5";
		} else if (curIndex == 6 || curIndex == 15) {
			LevelSprite.spriteName = "leve6";
		} else if (curIndex == 7 || curIndex == 11) {
			LevelSprite.spriteName = "leve7";
		} else {
			LevelSprite.spriteName = "leve9";
		}
	}
}
