/*
 * Holds the scene's NGUI panels, dialogs and touch controllers, and keeps itself alive across
 * scene loads so other code can reach them through one object. Switching between menu and game
 * swaps which of the two top panels is active. Entering the game first picks one of four input
 * controllers from the saved controller type and size. Torque and force input are read through
 * whichever controller was picked last, so the player's chosen layout only takes effect after
 * ActivateGameUI or UseInputController has run.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour
{
    #region variables
    public enum EInputSize
    {
        Small,
        Middle,
        Large
    }

    public enum EInputType
    {
        Traditional,
        Simplified
    }

    public NGGameUI GameUI;
    public NGMenuUI MenuUI;

    public NGInputController GUIInputController;

    public NGInputController GUIInputController_T_S;
    public NGInputController GUIInputController_T_L;
    public NGInputController GUIInputController_S_S;
    public NGInputController GUIInputController_S_L;
    

    public NGTransition GUITransition;
    public NGGo GUIGo;
    public NGScoreBoard GUIScoreBoard;
    public NGHpMgr GUIHpMgr;
    public NGDialogue GUIDlg;
    public NGFadePanel GUIFadePanel;

    public Transform AnchorRightBottom;
    public UILabel DebugInfo;

    public GameObject TransactionBkg;

    public NGGems[] Gems; // refresh gems count

    protected Camera mUICam;
    #endregion

    #region implements
    // accessors
    public Camera UICam
    {
        get
        {
            if (mUICam == null)
            {
                // Looked up by this object's layer on first read and then cached; a destroyed
                // camera compares equal to null, so it is looked up again.
                mUICam = NGUITools.FindCameraForLayer(gameObject.layer);
            }

            return mUICam;
        }
    }

    public Vector3 GetTorqueInput()
    {
        return GUIInputController.GetTorqueInput();
    }

    public Vector3 GetForceInput()
    {
        return GUIInputController.GetForceInput();
    }

    public void RefreshGemCount()
    {
        foreach (NGGems g in Gems)
        {
            g.Refresh();
        }
    }
    #endregion

    #region Functions

    void Awake()
    {
        // Keeps this object alive across scene loads, so the same manager serves the menu and
        // every level.
        DontDestroyOnLoad(this);
    }

    public void UseInputController(EInputType type, EInputSize size)
    {
        // close all, only open that one
        GUIInputController_T_S.gameObject.SetActive(false);
        // All four are switched off before the chosen one is switched on, so after this call
        // exactly one layout is active.
        GUIInputController_T_L.gameObject.SetActive(false);
        GUIInputController_S_S.gameObject.SetActive(false);
        GUIInputController_S_L.gameObject.SetActive(false);

        if (type == EInputType.Traditional)
        {
            // Only Small maps to the small layout; Middle and Large both fall through to the large
            // one, e.g. Simplified with Middle activates GUIInputController_S_L.
            if (size == EInputSize.Small)
            {
                GUIInputController = GUIInputController_T_S;
            }
            else
            {
                GUIInputController = GUIInputController_T_L;
                
            }
        }
        else
        {
            if (size == EInputSize.Small)
            {
                GUIInputController = GUIInputController_S_S;
            }
            else
            {
                GUIInputController = GUIInputController_S_L;
            }
        }

        // activate
        GUIInputController.gameObject.SetActive(true);
    }

    public void ActivateMenuUI()
    {
        GameUI.Deactivate();
        MenuUI.Activate();
    }

    public void ActivateGameUI()
    {
        // The saved settings are integers cast straight to the enums, so they follow enum order: 0
        // is Traditional or Small, 1 is Simplified or Middle.
        UseInputController((EInputType)GameManager.Instance.PData.ControllerType, (EInputSize)GameManager.Instance.PData.ControllerSize);

        GameUI.Activate();
        MenuUI.Deactivate();
    }
    #endregion
}
