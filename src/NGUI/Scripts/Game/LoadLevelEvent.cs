/*
 * Loads a scene behind a fade. Step one waits for the screen to go black and starts the load. Step
 * two waits a fixed 1.4 seconds. Step three waits until the game manager stops reporting loading,
 * then fades back in and finishes.
 */
using UnityEngine;

public class LoadLevelEvent : BBaseEvent 
{
    public enum EStep
    {
        Step1,
        Step2,
        Step3
    }

    protected EStep mStep;
    protected string mSceneName;
    protected float mWaitTime;

    public bool ShowAds = true; // default should be true

    #region implements
	public LoadLevelEvent(string sceneName) : 
		base(EType.LoadLevel, 0, -1)
	{
        mSceneName = sceneName;
	}

	public override void OnEnter()
	{
        mStep = EStep.Step1;
        GameManager.GUIMgr.GUIFadePanel.FadeIn(.6f);
	}

	public override void Update()
 	{
		 base.Update();

         if (mStep == EStep.Step1)
         {
             UpdateStep1();
         }
         else
         if (mStep == EStep.Step2)
         {
             UpdateStep2();
         }
         else
         {
             UpdateStep3();
         }
	}

    private void UpdateStep1()
    {
        // when the screen full of black..
        if (GameManager.GUIMgr.GUIFadePanel.Progress > 1.1f)
        {
            mStep = EStep.Step2;

            GameManager.Instance.LoadScene(mSceneName);

            // Loading any level saves the player data first; returning to Menu instead switches
            // the game state to the main menu.
            if (mSceneName != "Menu")
            {
                GameManager.Instance.PData.Save();
            }
            else
            {
                GameManager.Instance.ChangeToState(GameManager.EGameState.ManinMenu);
            }

            GameManager.GUIMgr.GameUI.ShowGameUI();

            GameManager.Instance.EffectCache.Reset();

            // Unused assets and garbage are released here, while the screen is still covered.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }

    private void UpdateStep2()
    {
        mWaitTime +=Time.deltaTime;
        // waiting to making sure the loading is completed..
        if (mWaitTime > 1.4f)
        {
            mStep = EStep.Step3;
        }
    }

    private void UpdateStep3()
    {
        // waiting until the loading is done, then fade out the screen
        if (!GameManager.Instance.IsLoading)
        {
            GameManager.GUIMgr.GUIFadePanel.FadeOut();
            mIsDone = true;
        }
    }
	#endregion
}
