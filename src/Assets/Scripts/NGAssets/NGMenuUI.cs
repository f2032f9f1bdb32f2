/*
 * Root of the main menu. Activate shows the cat selector, the selected-level display and the gem
 * counter, and hides the free-gems panel. The click handlers open sub-panels with a tap sound.
 * OnPlay turns NGSelectedLevel's zero-based index into a scene name and queues a LoadLevelEvent on
 * GameManager's event manager.
 */
using UnityEngine;

public class NGMenuUI : MonoBehaviour
{
	public NGCatSelector GUICatSelector;
	public NGLevels GUILevelSelector;
	public NGSelectedLevel GUISelectedLevel;
	public NGFreeGems GUIFreeGems;
	public NGStorePanel GUIStore;
	public NGGems Gems;

	public NGConfig GUIConfig;

	public void Activate()
	{
		gameObject.SetActive (true);

		GUICatSelector.Activate ();

		GUISelectedLevel.Activate ();

		Gems.Activate ();

		GUIFreeGems.Deactivate ();
	}

	public void Deactivate()
	{
		gameObject.SetActive (false);

		GUICatSelector.Deactivate ();
	}
		
	public void OnPlay()
	{
		// The index is converted to 1-based: 1–12 load "Level n" and higher values load "Levelt
		// n-12", so index 13 becomes 14 and loads "Levelt2".
		int levelIndex = GUISelectedLevel.CurSelectLevelIndex + 1;

		string levelName = string.Empty;

		if (levelIndex <= 12) {
			levelName = "Level" + levelIndex;
		}
		else { 
			levelName = "Levelt" + (levelIndex - 12);
		}
			
		var levelEvent = new LoadLevelEvent(levelName);
		GameManager.EventMgr.AddEvent(levelEvent);

		AudioController.Play ("ui_tap");
		AudioController.StopMusic (1);
	}

	public void OnSelectLevel()
	{
		GUILevelSelector.Activate ();

		AudioController.Play ("ui_tap");
	}

	public void OnClickLevel()
	{
		var go = UICamera.currentTouch.current;
	}

	public void OnClickFreeGems()
	{
		GUIFreeGems.Activate ();
		AudioController.Play ("ui_tap");
	}

	public void OnClickStore()
	{
		GUIStore.Activate ();
		AudioController.Play ("ui_tap");
	}

	public void OnBuyCat()
	{
		// Opens the same store panel as OnClickStore, reached through GameManager.GUIMgr instead
		// of the local field.
		GameManager.GUIMgr.MenuUI.GUIStore.Activate ();
		AudioController.Play ("ui_tap");
	}

	public void OnConfig ()
	{
		GUIConfig.Activate();
	}

	public void OnFeedbackFB ()
	{
		// The feedback and more-games handlers open external pages through Application.OpenURL.
		Application.OpenURL ("https://www.facebook.com/rollingkitty");
	}

	public void OnFeedbackYoutube ()
	{
		Application.OpenURL ("http://youtu.be/AawZMX8q91M");
	}

	public void OnMoreGames ()
	{
		Application.OpenURL ("https://www.taptap.com/app/58052");
	}
}
