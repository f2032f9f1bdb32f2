/*
 * Runs the level-selection popup. Activate shows the panel, fades a dark overlay from 0 to 0.8
 * over 0.3 seconds and pops the container in from 0.4 scale. It also selects the chapter and slot
 * that hold NGSelectedLevel's current index. Deactivate only switches the state, and Update then
 * fades the panel out over 0.1 seconds before disabling it. OnChapterSelect moves the selection
 * between chapters using the name of the tapped object's parent.
 */
using UnityEngine;

public class NGLevels : MonoBehaviour {
	public enum EStep
	{
		None,
		Activating,
		Deactivating,
	}

	public NGSelectedLevel SelectedLevel;
	public GameObject Container;

	public UISprite Dark;

	protected EStep mStep = EStep.None;
	protected UIPanel mPanel;

	protected float mElapsedTime;

	//first is s1
	public NGChapterSelector[] Chapters;

	public NGChapterSelector LastSelection
	{
		get{return mLastSelection;}
	}
	/// <summary>
	/// The chapter currently marked as selected. OnChapterSelect unselects it before switching, so
	/// it must be set by Activate first.
	/// </summary>
	protected NGChapterSelector mLastSelection;

	public UIPanel Panel {
		get {
			if (mPanel == null) {
				mPanel = GetComponent<UIPanel> ();
			}
			return mPanel;
		}
	}

	private void UpdateActivating ()
	{
		mElapsedTime += Time.deltaTime;
		float tVal = mElapsedTime / .3f;

		Dark.alpha = Mathf.Lerp (0, 0.8f, tVal);

		// Once tVal passes 1 the fade stops, and Lerp clamps, so the overlay ends at exactly 0.8.
		if (tVal > 1) {
			mStep = EStep.None;
			mElapsedTime = 0;
		}
	}

	private void UpdateDeactivating ()
	{
		mElapsedTime += Time.deltaTime;
		float tVal = mElapsedTime / .1f;

		Panel.alpha = Mathf.Lerp (1, 0, tVal);

		if (tVal > 1) {
			mStep = EStep.None;
			gameObject.SetActive (false);
		}	
	}

	public void Deactivate ()
	{
		// Deactivation is deferred: the object stays active until UpdateDeactivating finishes the
		// fade.
		mStep = EStep.Deactivating;
		mElapsedTime = 0;
	}

	public void Activate ()
	{
		gameObject.SetActive (true);

		Panel.alpha = 1;
		Dark.alpha = 0;
		mStep = EStep.Activating;

		mElapsedTime = 0;

		// Every chapter is cleared and given its array position as MyId before the current one is
		// selected.
		for (int i = 0; i < Chapters.Length; i++) {
			Chapters [i].UnSelect ();
			Chapters [i].MyId = i;
		}
			
		var curIndex = SelectedLevel.CurSelectLevelIndex;
		// Each chapter holds four levels: index 9 gives chapter 2, slot 1.
		var chapterindex = curIndex / 4;
		var levelindex = curIndex % 4;

		mLastSelection = Chapters [chapterindex];
		Chapters [chapterindex].Select (levelindex);

		Container.gameObject.transform.localScale = new Vector3 (0.4f, 0.4f, 0.4f);
		iTween.ScaleTo (Container, iTween.Hash ("scale", new Vector3 (1f, 1f, 1f), "time", 0.2f, "easetype", iTween.EaseType.easeOutBack));

	}

	void Update ()
	{
		if (mStep == EStep.Activating) {
			UpdateActivating ();
		} else if (mStep == EStep.Deactivating) {
			UpdateDeactivating ();
		}
	}

	void Start ()
	{
		Activate ();
	}

	public void OnClose ()
	{
		Deactivate ();
		AudioController.Play ("ui_close");
	}

	public void OnChapterSelect ()
	{
		var go = UICamera.currentTouch.current;
		NGChapterSelector chapter = null;

		// Any parent name other than S1 to S3 maps to Chapters[3].
		string id = go.transform.parent.gameObject.name;

		if (id == "S1") {
			chapter = Chapters [0];
		} else if (id == "S2") {
			chapter = Chapters [1];
		} else if (id == "S3") {
			chapter = Chapters [2];
		} else {
			chapter = Chapters [3];
		}

		// Tapping the chapter that is already selected changes nothing but still plays the tap
		// sound. A new chapter is selected with -1 instead of a level slot.
		if (mLastSelection != chapter) {
			mLastSelection.UnSelect ();
			mLastSelection = chapter;
			chapter.Select (-1);
		}

		AudioController.Play ("ui_tap");
	}
}
