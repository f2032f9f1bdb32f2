/*
 * Drives one health icon: Disable shows the icon with its front sprite hidden, Activate shows the
 * front with a scale shake and a 0.3-second fade-in, and Deactivate shakes the icon, fades the
 * front out over 0.3 seconds and plays a cached flare effect at the icon's position.
 */
using UnityEngine;

public class NGHp : MonoBehaviour {
	public UISprite Front;
	public UISprite Back;

	public void Disable ()
	{
		gameObject.SetActive (true);

		Front.gameObject.SetActive (false);
	}

	public void Activate ()
	{
		gameObject.SetActive (true);

		Front.gameObject.SetActive (true);

		iTween.ShakeScale (gameObject, iTween.Hash ("amount", new Vector3 (1f, 0.8f, 1f), "time", 0.3f, "ignoretimescale", true));

		// Alpha is forced to 0 before the tween, so the fade-in starts from invisible even if an
		// earlier fade-out had not finished.
		Front.alpha = 0;

		TweenAlpha.Begin (Front.gameObject, 0.3f, 1f);
	}

	public void Deactivate ()
	{
		iTween.ShakePosition (gameObject, iTween.Hash ("amount", new Vector3 (0.005f, 0.08f, 0f), "time", 0.3f, "ignoretimescale", true));

		Front.alpha = 1;
		TweenAlpha.Begin (Front.gameObject, 0.3f, 0f);

		var effect = GameManager.Instance.EffectCache.GetEffect ("ui_heal_flare");
		effect.transform.position = transform.position;
		effect.Active ();
	}
}
