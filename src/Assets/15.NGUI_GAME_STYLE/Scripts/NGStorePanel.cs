/*
 * Runs the store panel. Activate shows the panel, scales it up from 0.4 with an iTween ease-out,
 * opens the gems tab and lets Update fade in the Dark overlay. The gems and items tabs swap which
 * container is visible, and the items container rebuilds its entries each time it opens. The OnPay
 * methods call a Java method on the current Android activity. onProductBought applies a Unity
 * Purchasing product to the saved PlayerData, chosen by the product's id.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Purchasing;

public class NGStorePanel : MonoBehaviour {

	
	public enum EStep { None, Activating }
	protected EStep mStep;

	public enum ESelection { Gems, Items }

	/// <summary>
	/// Seconds since the fade-in began; it is reset when the fade starts and again when it ends.
	/// </summary>
	protected float mElapsedTime = 0f;
	

	public UISprite Dark;



	public  UISprite GemsBtn;
	public  UISprite ItemsBtn;

	public GameObject GemsContainer;
	public NGStoreItemContainer ItemsContainer;

	public NGStoreGemsUnit[] StoreUnits = new NGStoreGemsUnit[5];

	public Color CActivate;
	public Color CDeactivate;




	//支付包    
	public const string APPID = "YOUR_APP_ID";
	public const string PID = "YOUR_PARTNER_ID";
	public const string TARGET_ID = "YOUR_TARGET_ID";
	public const string RSA2 = "YOUR_RSA2_PRIVATE_KEY";
	

	private void UpdateActivating() {
		mElapsedTime += Time.deltaTime;
		float t = mElapsedTime / 0.3f;
		// Over 0.3 seconds the alpha climbs to 0.8; at 0.15 seconds t is 0.5 and the alpha is 0.4.
		// Lerp clamps t, so the alpha holds at 0.8 until t passes 1 and the step ends.
		Dark.alpha = Mathf.Lerp( 0f, 0.8f, t );

		if( t > 1f ) {
			mStep = EStep.None;
			mElapsedTime = 0f;	
		}
		

	}

	public void Activate() {
		gameObject.SetActive( true );

		OnClickGems();
		// The alpha is zeroed after the tab setup so the fade in Update always starts from fully
		// clear.
		Dark.alpha = 0f;

		mStep = EStep.Activating;
		mElapsedTime = 0f;

		gameObject.transform.localScale = new Vector3( 0.4f, 0.4f, 0.4f );
		iTween.ScaleTo( gameObject, iTween.Hash( "scale", new Vector3( 1f, 1f, 1f ), "time", 0.2f, "easetype", iTween.EaseType.easeOutBack ) );
	}

	void Update() {
		switch( mStep ) {
			case EStep.None: {

				break;
			}

			case EStep.Activating: {
				UpdateActivating();
				break;
			}
		}
	}

	public void Deactivate() {
		gameObject.SetActive( false );
	}

	public void ActivateGems() {
		GemsContainer.SetActive( true );
		ItemsContainer.Deactivate();

		foreach( NGStoreGemsUnit unit in StoreUnits ) {
			unit.Activate();
		}
	}


	public void ActivateItems() {
		gameObject.SetActive( true );
		GemsContainer.SetActive( false );
		ItemsContainer.Activate();
	}

	public void OnClose() {
		Deactivate();
		AudioController.Play( "ui_close" );
	}

	public void OnClickGems() {
		TweenColor.Begin( GemsBtn.gameObject, 0.1f, CActivate );
		TweenColor.Begin( ItemsBtn.gameObject, 0.1f, CDeactivate );

	
		ActivateGems();
	}

	public void OnPay5(){
		// Each call looks up the Unity player's current Android activity and calls its payV2
		// method with the integer 5 and the RSA2 and APPID constants. OnPay6 and OnPay7 differ
		// only in that integer.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("payV2", new object[] { 5, RSA2, APPID});
   
	}

	public void OnPay6(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("payV2", new object[] { 6, RSA2, APPID});
	}
	public void OnPay7(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("payV2", new object[] { 7, RSA2, APPID});
	}

	public void onProductBought(Product product)  
    {
        // Unknown ids fall through to the default case and change nothing, but the notify sound
        // still plays for them.
        switch (product.definition.id)  
        {
		case "new_buy_cat1":  
			GameManager.Instance.PData.Cat1Available = true;
			GameManager.Instance.PData.Save();	
			break;

		case "new_buy_cat3":  
			GameManager.Instance.PData.Cat3Available = true;
			GameManager.Instance.PData.Save();	
			break; 

		case "new_buy_hp":  
			GameManager.Instance.PData.IsHpFull = true;
			GameManager.Instance.PData.Save();	
		   break;   

		case "new_buy_100gems":  
			// Only the gem products refresh the gem display, since the other cases change flags
			// rather than the count.
			GameManager.Instance.PData.GemsCount += 100;
			GameManager.Instance.PData.Save();	

			GameManager.GUIMgr.RefreshGemCount();

			break;  

		case "new_buy_20gems": 
		   	GameManager.Instance.PData.GemsCount += 20;
			GameManager.Instance.PData.Save();				

			GameManager.GUIMgr.RefreshGemCount();
			
		   	break;  
		
		case "new_remove_ad": 
		   	GameManager.Instance.PData.IsADRemoved = true;
			GameManager.Instance.PData.Save();				
		   	break;  

	   default: 
			
		   break;  
        }
		
		AudioController.Play( "ui_notify" );
      
    }

}
