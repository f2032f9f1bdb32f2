/*
 * Chapter tab in the chapter list. Select fades its frame in, tints the background to SelectColor
 * and opens the linked chapter with the given id. UnSelect reverses both tweens back to the colour
 * captured in Awake and closes the chapter.
 */
using UnityEngine;

public class NGChapterSelector : MonoBehaviour {
	public	 int 	 MyId;
	public 	 UISprite Frame;
	public 	 UISprite Bkg;
	public 	 Color 	  SelectColor = Color.blue;
	public 	 NGChapter   	   MyChapter;
	protected UnityEngine.Color mOriColor;

	#region internal functions
	void Awake () {
		mOriColor = Bkg.color;
	}
	#endregion

	#region events
	public void Select (int id) {
		Frame.alpha = 0;
		TweenAlpha.Begin (Frame.gameObject, 0.1f, 1f);
		TweenColor.Begin (Bkg.gameObject, 0.1f, SelectColor);
		MyChapter.Activate (id);
	}
	
	public void UnSelect () {
		Frame.alpha = 1;
		TweenAlpha.Begin (Frame.gameObject, 0.1f, 0f);
		TweenColor.Begin (Bkg.gameObject, 0.1f, mOriColor);

		MyChapter.Deactivate ();
	}
	#endregion
}
