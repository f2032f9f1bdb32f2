/*
 * Plays a heal effect that flies from the player's on-screen position to the HP icon being
 * refilled, and sets the game's CanHeal flag; the HP value itself is not changed here. The event
 * finishes once o exceeds 1.
 */
using UnityEngine;

public class HealEvent : BBaseEvent 
{
    protected Xft.XffectComponent mXffect;

    #region implementations
    public HealEvent() :
        base(EType.Heal, 0, -1)
    {

    }

    public override void OnEnter()
    {
        mXffect = GameManager.EffectMgr.GetEffect("heal");
        PlayerEntity player = GameManager.Instance.Player;
        // The UI camera turns the player's screen centre into a world point, then z is replaced by
        // the HP panel's z so the effect sits in the same plane as the icons.
        mXffect.transform.position =GameManager.GUIMgr.UICam.ScreenToWorldPoint(player.GetScreenPosCenter());
        Vector3 pos = mXffect.transform.position;
        pos.z = GameManager.GUIMgr.GUIHpMgr.transform.position.z;
        mXffect.transform.position = pos;


        // activate, let's see what's hp restored this time which hp should the effect attract
        int curHp =GameManager.Instance.PData.LevelHp;
        // The target is the icon after the current HP: 0 gives Hp1, 1 gives Hp2 and 2 gives Hp3.
        // At 3 it is Hp4 when HP reads as full and Hp3 otherwise, and any higher value uses Hp4.
        GameObject target;
        if (curHp == 0)
        {
            target = GameManager.GUIMgr.GUIHpMgr.Hp1.gameObject;
        }
        else
            if (curHp == 1)
            {
                target = GameManager.GUIMgr.GUIHpMgr.Hp2.gameObject;
            }
            else
                if (curHp == 2)
                {
                    target = GameManager.GUIMgr.GUIHpMgr.Hp3.gameObject;
                }
                else
                    if (curHp == 3)
                    {
                        if (GameManager.Instance.PData.IsHpFull)
                        {
                            target = GameManager.GUIMgr.GUIHpMgr.Hp4.gameObject;
                        }
                        else
                        {
                            target = GameManager.GUIMgr.GUIHpMgr.Hp3.gameObject;
                        }
                    }
                    else
                    {
                        if (!GameManager.Instance.PData.IsHpFull) Debug.LogError("somethig wrong with heal hp!");
                        target = GameManager.GUIMgr.GUIHpMgr.Hp4.gameObject;
                    }

                    
                    mXffect.SetGravityGoal(target.transform, "heal");

        mXffect.SetCollisionGoalPos(target.transform, "heal");
        mXffect.Active();


        // please note, here only full the hp, my hp, no ui refresh
        GameManager.Instance.CanHeal = true;
    }

    public override void Update()
    {
        base.Update();

        if (o > 1)
        {
            mIsDone = true;
        }


    }
    #endregion
}
