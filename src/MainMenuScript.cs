/*
 * Runs the main menu. Awake loads the ad network and shows an interstitial unless the remove-ads
 * preference is 1. Start then subscribes handlers to each button's TouchDown_Click_Event and to
 * the StoreScript on this GameObject. The buttons load the truck selection scene, open the
 * more-apps link, start the remove-ads purchase, send feedback mail or answer the exit dialog. A
 * successful purchase stores 1 in the preference, and Update reads it every frame to hide the
 * remove-ads button.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour
{

	public Camera HudCamera;

	public GameObject playButton;
	public GameObject moreappsButton;
	public GameObject feedbackButton;
	public GameObject removeAdsButton;

	public GameObject emptyObject;

	public GameObject exitDialog;
	public GameObject exitDialogYesButton;
	public GameObject exitDialogNoButton;


	private RaycastHit hit;

	private Ray myRay;

	private StoreScript storeScriptObject;

	void OnApplicationQuit ()
	{
		Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
		FlurryAgent.Instance.onEndSession ();
	}

	void Awake ()
	{


		if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) != 1) {
			
			AdNetwork.loadAdNetwork ();
			AdNetwork.showLeadBoltInterstitial ();
		}
	}

	// Use this for initialization
	void Start ()
	{

		playButton.GetComponent<DialogButton> ().TouchDown_Click_Event += PlayButton_OnClickListener;
		feedbackButton.GetComponent<DialogButton> ().TouchDown_Click_Event += FeedbackButton_OnClickListener;
		moreappsButton.GetComponent<DialogButton> ().TouchDown_Click_Event += MoreButton_OnClickListener;
		removeAdsButton.GetComponent<DialogButton> ().TouchDown_Click_Event += removeAdsButton_OnClickListener_function;

		exitDialogYesButton.GetComponent<DialogButton> ().TouchDown_Click_Event += Exit_YesButton_OnClickListener;
		exitDialogNoButton.GetComponent<DialogButton> ().TouchDown_Click_Event += Exit_NoButton_OnClickListener;
		// Needs a StoreScript on this same GameObject, since the purchase handlers depend on it.
		storeScriptObject = GetComponent<StoreScript> ();
		storeScriptObject.OnSuccessfullPurchase_Event += StoreSuccessfullEventListener;
		if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) != 1) {
			// isFirstTimeRun is static, so only the first Start after launch clears it and later
			// menu visits take the other branch; both branches only log.
			if (!GameConstants.isFirstTimeRun) {
				Debug.Log ("MainMenuScript: Main Menu Ads Called Each Time!");	
				
			} else {
					GameConstants.isFirstTimeRun = false;
					Debug.Log ("MainMenuScript: Main Menu Ads Called First Time!");

			}
		}

	}
	
	// Update is called once per frame
	void Update ()
	{

		if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) == 1) {

			removeAdsButton.SetActive (false);
		}

		// Escape also reports the Android back key, so back opens the exit dialog, after an AdMob
		// interstitial unless ads were removed.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1){
			
				AdNetwork.showAdMobInterstitial ();
			}
			exitDialog.SetActive (true);

		}
	}


	public void PlayButton_OnClickListener (GameObject sender)
	{

		Application.LoadLevel ("Truck Selection");
	}
	
	public void MoreButton_OnClickListener (GameObject sender)
	{
		
		Application.OpenURL (AdNetwork.moreAppsLink ());
		
	}

	public void removeAdsButton_OnClickListener_function (GameObject sender)
	{
		
		Debug.Log ("Pressed  " + PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag));
		// Only an exact 0 starts a purchase; GetInt returns 0 for a missing key, so a fresh
		// install qualifies.
		if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) == 0) {
			storeScriptObject.PurchaseProduct (GameConstants.string_Tag_For_InApp_Remove_Ads_Preference);
				}
		
	}


	public void FeedbackButton_OnClickListener (GameObject sender)
	{
		
		SendFeedbackMail ();
	
	}





	public void Exit_YesButton_OnClickListener (GameObject sender)
	{
		
		Application.Quit ();
	}

	public void Exit_NoButton_OnClickListener (GameObject sender)
	{
		
		exitDialog.SetActive (false);
	}


	public void SendFeedbackMail ()
	{

		AdNetwork.SendFeedbackMail ();
	}


	public void StoreSuccessfullEventListener (string sku_Id)
	{
		Debug.Log ("Success InApp Purchase Event Called:    " + sku_Id);
		Debug.Log ("Preference Value" + PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag));
		// Storing 1 and saving at once keeps the purchase across launches, because Awake, Start,
		// Update and the Escape check all test this key before showing ads.
		PlayerPrefs.SetInt (GameConstants.remove_Ads_Preference_Tag, 1);
		PlayerPrefs.Save ();

		removeAdsButton.SetActive (false);
		AdNetwork.stopAdMob ();
	}


	public void SelectedSetEventListener (int tag)
	{
		if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) != 1) {
			Debug.Log ("Name is Locked");
			Debug.Log ("Preference Value" + PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag));
			if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) == 0) {
								
			} 
		}
	}

	
	
}
