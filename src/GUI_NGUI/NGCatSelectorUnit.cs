/*
 * Fades a slot's frame in over 0.1 seconds when selected and out again when unselected.
 */
using UnityEngine;

public class NGCatSelectorUnit : MonoBehaviour 
{
	public UISprite Bkg;
    public UISprite Frame;

	public void Select()
	{
        Frame.alpha = 0;
        TweenAlpha.Begin(Frame.gameObject, .1f, 1);
	}

	public void UnSelect()
	{
        Frame.alpha = 1;
        TweenAlpha.Begin(Frame.gameObject, .1f, 0);
	}
}
