/*
 * Drives the cat selection screen: three selectable cat slots, three stat bars and the play or buy
 * buttons. Activate highlights the cat stored in the player data. Each tap on a slot refills the
 * bars from the per-cat arrays, chooses between play and buy from the availability flags, and
 * writes the new choice back to the player data. The highlighted slot is kept in mLastSelection so
 * only one frame highlight is on at a time.
 */
using UnityEngine;

public class NGCatSelector : MonoBehaviour 
{
    #region cat attributes datas ...

    // speed
    public float[] S = new float[3];

    // freiction
    public float[] F = new float[3];

    // Drag
    public float[] D = new float[3];

    #endregion


    #region ui variables
    public GameObject GUISelectedLevel;
    public GameObject PlayButton;
    public GameObject CatPrize;
    public NGCatName CatName;
    public GameObject CatBuyButton;

    public NGMenuCat MenuCat;

    public NGCatSelectorUnit Cat1;
    public NGCatSelectorUnit Cat2;
    public NGCatSelectorUnit Cat3;


    public UIProgressBar Speed;
    public UIProgressBar Friction;
    public UIProgressBar Drag;
    #endregion

    /// <summary>
    /// Slot currently highlighted; Activate always sets it, and OnSelectCat relies on that to
    /// unhighlight the previous slot.
    /// </summary>
    protected NGCatSelectorUnit mLastSelection;


    public void CatNotAvailable()
    {
        PlayButton.SetActive(false);
        GUISelectedLevel.SetActive(false);
        CatPrize.SetActive(false);
        CatName.Activate();

        CatBuyButton.SetActive(true);
    }

    public void EnablePlay()
    {
        PlayButton.SetActive(true);
        GUISelectedLevel.SetActive(true);
        CatPrize.SetActive(false);
        CatName.Activate();

        CatBuyButton.SetActive(false);
    }

    /// <summary>
    /// Index 0..2 is a cat slot: it picks the stat bar values from S, F and D and chooses the
    /// button set. Only cats 1 and 3 are checked for availability, so index 1 always enables play.
    /// </summary>
    private void SetValue(int index)
    {
        Speed.value = S[index];
        Friction.value = F[index];
        Drag.value = D[index];

        if (index == 0 && GameManager.Instance.PData.Cat1Available == false)
        {
            CatNotAvailable();
        }
        else if (index == 2 && GameManager.Instance.PData.Cat3Available == false)
        {
            CatNotAvailable();
        }
        else
        {
            EnablePlay();
        }
    }

	// show
	public void Activate()
	{
		gameObject.SetActive(true);
        MenuCat.gameObject.SetActive(true);

        Cat1.UnSelect();
        Cat2.UnSelect();
        Cat3.UnSelect();

        // Ids 1 and 2 map to the first two slots; any other stored id, 0 included, falls back to
        // the third cat.
        int id = GameManager.Instance.PData.LevelCatId;
        if (id == 1)
        {
            Cat1.Select();
            mLastSelection = Cat1;
            SetValue(0);

            CatName.Refresh(StringTable.GetString("catname1"));
        }
        else if(id == 2)
        {
            Cat2.Select();
            mLastSelection = Cat2;
            SetValue(1);

            CatName.Refresh(StringTable.GetString("catname2"));
        }
        else
        {
            Cat3.Select();
            mLastSelection = Cat3;
            SetValue(2);

            CatName.Refresh(StringTable.GetString("catname3"));
        }

        MenuCat.Activate(id);
	}
	
	// hide
	public void Deactivate()
	{
		gameObject.SetActive(false);
        MenuCat.gameObject.SetActive(false);
	}

	public void OnClickAttrInfo()
	{
        // The touched widget's own name picks the text: "S" and "F" map to their entries and any
        // other name shows the drag text.
        string widgetName = UICamera.currentTouch.current.name;

        if (widgetName == "S")
        {
            GameManager.GUIMgr.GUIDlg.Activate(
                StringTable.GetString("info_S"),
                null,
                null,
                NGDialogue.EType.Info,
                -1, false, false, false);
        }
        else
            if (widgetName == "F")
            {
                GameManager.GUIMgr.GUIDlg.Activate(
                    StringTable.GetString("info_F"),
                       null,
                       null,
                       NGDialogue.EType.Info,
                       -1, false, false, false);
            }
            else
            {
                GameManager.GUIMgr.GUIDlg.Activate(
                    StringTable.GetString("info_D"),
                       null,
                       null,
                       NGDialogue.EType.Info,
                       -1, false, false, false);
            }


        AudioController.Play("ui_notify");
	}

	// click present selection
	public void OnSelectCat()
	{
		AudioController.Play("ui_tap2");

		GameObject widget = UICamera.currentTouch.current;
		NGCatSelectorUnit currentUnit = null;
        int catId = 1;
        // The slot is identified by the parent of the touched widget; any name other than Cat1 or
        // Cat2 is treated as the third cat.
        string widgetName = widget.transform.parent.gameObject.name;

		if (widgetName == "Cat1")
		{
			currentUnit = Cat1;
			catId = 1;
            SetValue(0);

            CatName.Refresh(StringTable.GetString("catname1"));
		}
		else if (widgetName == "Cat2")
		{
			currentUnit = Cat2;
			catId =2;
            SetValue(1);

            CatName.Refresh(StringTable.GetString("catname2"));
		}
        else
		{
			currentUnit = Cat3;
			catId = 3;
            SetValue(2);

            CatName.Refresh(StringTable.GetString("catname3"));
        }

		// Stats and name refresh on every tap, but the highlight swap, the menu cat change and the
		// saved LevelCatId only happen when a different slot is tapped.
		if (mLastSelection != currentUnit)
		{
			currentUnit.Select();
			mLastSelection.UnSelect();
			mLastSelection = currentUnit;

			MenuCat.ChangeCat(catId);

            GameManager.Instance.PData.LevelCatId = catId;
		}
	}
}
