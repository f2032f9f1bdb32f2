/*
 * Switches a store entry between showing its buy button and showing its bought marker.
 */
using UnityEngine;

public class NGStoreItemUnit : MonoBehaviour {

	public GameObject BuyBtn;

	public GameObject Bought;

	public void Enable() {
		BuyBtn.SetActive( true );
		Bought.SetActive( false );
	}

	public void Disable() {
		BuyBtn.SetActive( false );
		Bought.SetActive( true );
	}

}
