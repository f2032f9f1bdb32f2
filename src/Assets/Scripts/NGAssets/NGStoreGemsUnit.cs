/*
 * One store row. Activate(string) shows the row and sets the price label. Update runs every frame
 * and hides the buy button for the four one-off products (two cats, full health, ad removal) once
 * PData shows they are owned. Any other ProductId always shows the button.
 */
using UnityEngine;

public class NGStoreGemsUnit : MonoBehaviour
{
	public UILabel Currency;
	public string ProductId = "6Gems";

	public GameObject ButtonObj;

	public void Activate (string currency)
	{
		Activate ();
		Currency.text = currency;
	}

	void Update ()
	{
		var data = GameManager.Instance.PData;
		if (ProductId == "new_buy_cat1") {
			ButtonObj.SetActive (!data.Cat1Available);
		} else if (ProductId == "new_buy_cat3") {
			ButtonObj.SetActive (!data.Cat3Available);
		} else if (ProductId == "new_buy_hp") {
			ButtonObj.SetActive (!data.IsHpFull);
		} else if (ProductId == "new_remove_ad") {
			ButtonObj.SetActive (!data.IsADRemoved);
		} else {
			ButtonObj.SetActive (true);
		}
	}

	public void Activate ()
	{
		gameObject.SetActive (true);
	}

	public void Deactivate ()
	{
		gameObject.SetActive (false);
	}
}
