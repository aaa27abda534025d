/*
 * Drives the in-game store window. It draws a scrollable list of eight item rows and turns clicks
 * on their buy areas into gold-priced dynamite purchases or store-billed gold packs. Result and
 * connection notices are drawn over the list. OnGUI only reads flags that the purchase and result
 * methods set; each overlay disables the rows and pins the scroll offset saved when it opened.
 * Update supplies touch-driven inertial scrolling, and killStoreGUI resets every flag, hands
 * control back to the GUI manager and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class StoreGUI : MonoBehaviour {

	public enum shopableItem{
		gasCan,
		dynamite,
		mayanWorld,
	}

	public GUIItemData storeBG;
	public GUIItemData storeButton1;
	public GUIItemData storeButton2;
	public GUIItemData storeButton3;
	public GUIItemData storeButton4;
	public GUIItemData storeButton5;
	public GUIItemData storeButton6;
	public GUIItemData storeButton7;
	public GUIItemData storeButton8;

	public GUIItemData closeButton;

	public GUIItemData customStoreMsg;
	public GUIItemData customStoreButton;

	public GUIItemData inAppBG;
	public GUIItemData inAppLabel;
	public GUIItemData inAppClose;
	public GUIItemData inAppYes;
	public GUIItemData inAppNo;

	public GUIItemData successBG;
	public GUIItemData successMsg;
	public GUIItemData successOKButton;

	public GUIItemData notification;

	public bool genericStoreWindow = true;
	string inAppMessage = "";
	string currentlyPurchasing;

	bool inAppConfirmation = false;
	
	bool _showSuccessMsg = false;
	bool _showNotification = false;

	Vector2 scrollViewVal = new Vector2(0,0);
	public GUISkin scrollBarSkin;
	public Rect scrollViewRect;
	public Rect innerScrollViewRect;
	Rect scrollViewTouchRect;
	bool moved = false;
	float scrollBarLockValue = 0;
	float scrollVelocity;
	float maxScrollPosition;
	float oldScrollPosition;

	void Awake()
	{
		// Only the object referenced as orgStoreGUI survives; any other copy is destroyed at once,
		// and the kept one starts hidden.
		if(gameObject!=GameStateManager.Instance.orgStoreGUI.gameObject)
		{
			DestroyImmediate(gameObject);
			return;
		}

		gameObject.SetActive(false);

	}

	//we need this to be able to display ads
	void OnEnable()
	{
		// During gameplay a banner is requested each time the store opens; on the start screen an
		// existing banner is only shown, if there is one.
		if(GameStateManager.Instance.GUIManager.screenType == GUIManager.GUIScreenType.GamePlay)
		{
			GameStateManager.Instance.adMobScript.ProcessRequestBanner();
		}
		else if(GameStateManager.Instance.GUIManager.screenType == GUIManager.GUIScreenType.StartScreen)
		{
			if(GameStateManager.Instance.adMobScript.bannerView != null)
			{
				GameStateManager.Instance.adMobScript.bannerView.Show();
			}
		}
	}
	
	void Start () {
		closeButton.RegisterOnClick(new GUIItemData.OnClick(killStoreGUI));
		inAppClose.RegisterOnClick(new GUIItemData.OnClick(killStoreGUI));

		inAppYes.RegisterOnClick(new GUIItemData.OnClick(OnInappYes));
		inAppNo.RegisterOnClick(new GUIItemData.OnClick(OnInappNo));

		successOKButton.RegisterOnClick(new GUIItemData.OnClick(OnOK));

		// The touch area is the scroll view minus a 20-unit strip on the right, so drags there do
		// not drive the inertial scroll.
		scrollViewTouchRect = scrollViewRect;
		scrollViewTouchRect.width -= 20;

		// Largest scroll offset, e.g. an inner height of 1200 and a view height of 500 give 700;
		// Update clamps to this.
		maxScrollPosition = innerScrollViewRect.height - scrollViewRect.height;
	}

	void OnOK()
	{
		_showSuccessMsg = false;
		enableMainWindow();
	}

	void OnInappNo()
	{
		inAppConfirmation = false;
		enableMainWindow();
	}

	void OnInappYes()
	{
		Unibiller.initiatePurchase(currentlyPurchasing);
		inAppConfirmation = false;
	}

	void OnGUI()
	{
		// Must run before any drawing so that every rect below, given in GUIx virtual units, is
		// scaled to the screen.
		GUIx.AutoResolution();
			
		GUI.depth = 1;

		if(genericStoreWindow)
		{

			GUI.skin = scrollBarSkin;

			storeBG.Show();

			// Rows and buy buttons drawn between here and EndScrollView use coordinates inside
			// innerScrollViewRect and move with scrollViewVal.
			scrollViewVal = GUI.BeginScrollView(scrollViewRect,scrollViewVal , innerScrollViewRect);
			
			storeButton1.Show();
			storeButton2.Show();
			storeButton3.Show();
			storeButton4.Show();
			storeButton5.Show();
			
			storeButton6.Show();
			storeButton7.Show();
			storeButton8.Show();
			
			// A click counts only if the current touch has not dragged the list (moved is set in
			// Update) and no result message is open. Prices grow with stack size: 5 sticks cost
			// 5000 gold, 50 cost 30000.
			if(GUIButton.Button(cropStoreButton(storeButton1.rect,"dynaButton")) && !moved && !_showSuccessMsg)
			{
				AttemptPurchase(5000,shopableItem.dynamite,5);
			}
			if(GUIButton.Button(cropStoreButton(storeButton2.rect,"dynaButton")) && !moved && !_showSuccessMsg)
			{
				AttemptPurchase(9000,shopableItem.dynamite,10);
			}
			if(GUIButton.Button(cropStoreButton(storeButton3.rect,"dynaButton")) && !moved && !_showSuccessMsg)
			{
				AttemptPurchase(16000,shopableItem.dynamite,20);
			}
			if(GUIButton.Button(cropStoreButton(storeButton4.rect,"dynaButton")) && !moved && !_showSuccessMsg)
			{
				AttemptPurchase(21000,shopableItem.dynamite,30);
			}
			if(GUIButton.Button(cropStoreButton(storeButton5.rect,"dynaButton")) && !moved && !_showSuccessMsg)
			{
				AttemptPurchase(30000,shopableItem.dynamite,50);
			}
			
			if(GUIButton.Button(cropStoreButton(storeButton6.rect,"goldButton")) && !moved && !_showSuccessMsg)
			{
				// Gold packs go through the platform store; the coroutine first shows a connection
				// notice and checks the network.
				StartCoroutine(inAppPurchase("com.yukongold.60000gn"));
				
			}
			if(GUIButton.Button(cropStoreButton(storeButton7.rect,"goldButton")) && !moved && !_showSuccessMsg)
			{
				StartCoroutine(inAppPurchase("com.yukongold.150000gn"));
				
			}
			if(GUIButton.Button(cropStoreButton(storeButton8.rect,"goldButton")) && !moved && !_showSuccessMsg)
			{
				StartCoroutine(inAppPurchase("com.yukongold.400000gn"));
				
			}
			
			GUI.EndScrollView();

			closeButton.Show();
		}
		else
		{
			storeBG.Show();
			
			customStoreMsg.Show();
			customStoreButton.Show();
			
			closeButton.Show();
		}

		// Overlays are tested after the main window and in this order, so later ones draw over
		// earlier ones in the same frame.
		if(inAppConfirmation)
		{
			disableMainWindow();

			inAppLabel.content.text = inAppMessage;
			inAppBG.Show();
			inAppClose.Show();
			inAppLabel.Show();
			inAppYes.Show();
			inAppNo.Show();
		}



		if(_showSuccessMsg)
		{
			disableMainWindow();
			successBG.Show();
			successMsg.Show();
			successOKButton.Show();

			// Rewriting the offset every frame cancels any inertial scroll that Update applies
			// while the message is open.
			scrollViewVal.y = scrollBarLockValue;
		}

		if(_showNotification)
		{
			disableMainWindow();
			successBG.Show();
			notification.Show();

			scrollViewVal.y = scrollBarLockValue;
		}
			
	}

	public void showSuccessMsg(string msg)
	{
		successMsg.content.text = msg;
		// Saves the current offset so the list stays put while the overlay is open.
		scrollBarLockValue = scrollViewVal.y;
		_showSuccessMsg = true;
	}

	public void showNotification(string msg)
	{
		notification.content.text = msg;
		scrollBarLockValue = scrollViewVal.y;
		_showNotification = true;
	}

	/// <summary>
	/// Re-enables the rows even if another overlay is still up; in that case OnGUI disables them
	/// again on the next frame.
	/// </summary>
	public void hideNotification()
	{
		_showNotification = false;
		enableMainWindow();
	}

	/// <summary>
	/// Resets every overlay flag and genericStoreWindow so the store reopens in its default state;
	/// in gameplay it also removes the banner and unpauses the game.
	/// </summary>
	public void killStoreGUI()
	{
		inAppConfirmation = false;
		_showSuccessMsg = false;
		_showNotification = false;
		genericStoreWindow = true;

		//reenable clicking
		GameStateManager.Instance.GUIManager.enableAllButtons();

		GameStateManager.Instance.GUIManager.showingStore = false;

		if(GameStateManager.Instance.GUIManager.screenType == GUIManager.GUIScreenType.GamePlay)
		{
			if(GameStateManager.Instance.adMobScript.bannerView!=null)
			{
				GameStateManager.Instance.adMobScript.bannerView.Destroy();
			}
			GameStateManager.Instance.isPaused = false;
		}

		enableMainWindow();
		gameObject.SetActive(false);
	}

	public void AttemptPurchase(int dollars,shopableItem item,int count)
	{
		// If funds are short, the refusal text goes through the success overlay, and nothing is
		// deducted or saved.
		if(GameStateManager.Instance.totalDollars<dollars )
		{
			showSuccessMsg("You do not have enough gold to buy this item!");
			GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.negativeClick);
		}
		else
		{
			GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.guiClick);
			// Only dynamite and the world unlock change state; any other item plays the click
			// sound and shows no message.
			switch (item)
			{
			case shopableItem.dynamite:
				GameStateManager.Instance.dynamites+=count;
				GameStateManager.Instance.totalDollars-=dollars;
				// The profile is saved right after the balance changes, so the purchase persists.
				GameStateManager.Instance.profileManager.GetCurrentProfile().Save();
				showSuccessMsg("You have successfully purchased " + count + " dynamite sticks");
				GameStateManager.Instance.SendToGoogleAnalytics("Local Purchase Complete:"+count+" dynamites for Gold " + dollars);
				break;
			case shopableItem.mayanWorld:
				GameStateManager.Instance.mayanWorldLocked = false;
				GameStateManager.Instance.totalDollars-=dollars;
				GameStateManager.Instance.profileManager.GetCurrentProfile().Save();
				showSuccessMsg("You have successfully purchased Mayan World for Gold " + dollars);
				GameStateManager.Instance.SendToGoogleAnalytics("Local Purchase Complete: Mayan World for Gold "+dollars);
				break;
			default:
				break;
			}
		}
	}

	IEnumerator inAppPurchase(string itemId)
	{	
		showNotification("Connecting to the App Store");

		// Two end-of-frame waits let OnGUI put the notice on screen before the connection check
		// runs.
		yield return new WaitForEndOfFrame();	
		yield return new WaitForEndOfFrame();

		//check internet
		if (InternetChecker.checkConnection())
		{
			GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.guiClick);
			Unibiller.initiatePurchase(itemId);
		}
		else
		{
			// On failure the notice is swapped for the result overlay.
			hideNotification();
			showSuccessMsg("Unable to Connect to the Internet!");
		}


	}

	/// <summary>
	/// Maps the purchased item id to a gold amount and saves the profile. An unknown id adds
	/// nothing, and the notice is hidden in every case.
	/// </summary>
	public void OnPurchaseComplete(PurchaseEvent e)
	{
		switch(e.PurchasedItem.Id)
		{
			case "com.yukongold.60000gn":
				GameStateManager.Instance.totalDollars+=60000;
				GameStateManager.Instance.profileManager.GetCurrentProfile().Save();
				GameStateManager.Instance.SendToGoogleAnalytics("In App Purchase Complete: 60000 Gold Nuggets");
				break;
			case "com.yukongold.150000gn":
				GameStateManager.Instance.totalDollars+=150000;
				GameStateManager.Instance.profileManager.GetCurrentProfile().Save();
				GameStateManager.Instance.SendToGoogleAnalytics("In App Purchase Complete: 150000 Gold Nuggets");
				break;
			case "com.yukongold.400000gn":
				GameStateManager.Instance.totalDollars+=400000;
				GameStateManager.Instance.profileManager.GetCurrentProfile().Save();
				GameStateManager.Instance.SendToGoogleAnalytics("In App Purchase Complete: 400000 Gold Nuggets");
				break;
		}
		hideNotification();
	}

	public void OnPurchaseFail(PurchasableItem i)
	{
		// The error overlay is set first; hideNotification then re-enables the rows, and OnGUI
		// disables them again while the error stays open.
		showSuccessMsg("An error occurred while trying to purchase item");
		hideNotification();
	}

	public void OnPurchaseCancel(PurchasableItem i)
	{
		hideNotification();
	}
	
	void Update()
	{

		if(Input.touchCount > 0)
		{

			// Only the first touch is used. Its y is flipped to GUI's top-down axis and mapped
			// through the inverse GUI scale into the virtual units of scrollViewTouchRect.
			Touch touch = Input.touches[0];

			Vector3 touchPos = touch.position;
			touchPos.y = Screen.height - touchPos.y;
			
			touchPos = GUIx.TRSMatrix.inverse * touchPos;

			if (scrollViewTouchRect.Contains(touchPos)) 
			{

				if(touch.phase == TouchPhase.Began)
				{
					moved = false;

				}
				if(touch.phase == TouchPhase.Moved)
				{
					// Velocity is the finger's screen speed per second; an upward move (positive
					// delta y) raises the offset, moving toward the end of the list.
					scrollVelocity = (touch.deltaPosition.y/touch.deltaTime);	
					moved = true;
				}
			}
		}

		// A lerp with t = deltaTime*0.9 decays the velocity; e.g. at 60 fps, 1000 becomes about
		// 985 in one frame.
		scrollVelocity = Mathf.Lerp(scrollVelocity, 0, Time.deltaTime * 0.9f);
		
		// Speeds under 100 in magnitude stop outright, and speeds are capped at 600 in either
		// direction.
		if(-100f < scrollVelocity && scrollVelocity < 100f )
		{
			scrollVelocity = 0.0f;
		}

		//cap the speed
		if(-600f > scrollVelocity)
		{
			scrollVelocity = -600f;
		}

		if(600f < scrollVelocity)
		{
			scrollVelocity = 600f;
		}

		oldScrollPosition = scrollViewVal.y;
		// The offset moves by velocity times frame time within 0..maxScrollPosition; e.g. 600 at
		// 60 fps moves 10 units.
		scrollViewVal.y = Mathf.Clamp(scrollViewVal.y + scrollVelocity * Time.deltaTime, 0.0f, maxScrollPosition);
		
		// A NaN offset, which a zero touch deltaTime can produce, is replaced by the previous
		// offset.
		if(float.IsNaN(scrollViewVal.y))
		{
			scrollViewVal.y = oldScrollPosition;
		}



	}




	/// <summary>
	/// Disables the eight row items while an overlay is open; enableMainWindow reverses it.
	/// </summary>
	void disableMainWindow()
	{
		storeButton1.disable();
		storeButton2.disable();
		storeButton3.disable();
		storeButton4.disable();
		storeButton5.disable();
		storeButton6.disable();
		storeButton7.disable();
		storeButton8.disable();
		
	}
	void enableMainWindow()
	{
		storeButton1.enable();
		storeButton2.enable();
		storeButton3.enable();
		storeButton4.enable();
		storeButton5.enable();
		storeButton6.enable();
		storeButton7.enable();
		storeButton8.enable();
	}
	
	/// <summary>
	/// Maps a row rect to its buy-button area: a 118x50 box placed 339 to the right and 29 down for
	/// dynamite rows or 13 down for gold rows. Any other type returns the row unchanged.
	/// </summary>
	Rect cropStoreButton(Rect rect,string type)
	{
		float width = 118;
		float height = 50;
		
		if(type == "dynaButton")
		{
			return new Rect(rect.x+339,rect.y+29,width,height);
		}
		else if(type == "goldButton")
		{
			return new Rect(rect.x+339,rect.y+13,width,height);
		}
		else
			return rect;
	}

}
