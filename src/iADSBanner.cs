/*
 * Shows a top AdMob banner. Start requests an ad. Update hides the banner while GameVar.gameStatus
 * is empty or adsmode, and shows it for any other status once an ad has loaded. OnDestroy hides
 * and frees the native view.
 */
using UnityEngine;
using GoogleMobileAds.Api;


public class iADSBanner : MonoBehaviour {

	private string adUnitID = "ca-app-pub-";
	
	private BannerView bannerView;
	
	//animation
	public RectTransform btPause;
	
	bool bannerReady;
	/// <summary>
	/// This is static, so every instance shares the showing state, and Start resets it.
	/// </summary>
	public static bool isShowing;
	public static bool firstTime=true;
	
	public static int bannerCont;
	public static int nextAdShow=2;
	


	
	void Start () {
		
		
		isShowing = false;
		bannerReady = false;
		
		Debug.Log ("Loading ADMOB");	
		
		
		if (!bannerReady) {
			
			bannerView = new BannerView(adUnitID, AdSize.Banner, AdPosition.Top);
			// Called when an ad request has successfully loaded.
			bannerView.AdLoaded += HandleAdLoaded;
			// Called when an ad request failed to load.
			bannerView.AdFailedToLoad += HandleAdFailedToLoad;
			
		}
		
		bannerView.LoadAd(createAdRequest());
		firstTime = false;		
	}

	void OnDestroy() {
		bannerView.Hide ();
		bannerView.Destroy ();
	}
	
	void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs e)
	{
		Debug.Log("Admob FAILED loaded");
		isShowing = false;
		bannerReady = false;
	}
	
	void HandleAdLoaded (object sender, System.EventArgs e)
	{
		Debug.Log("Admob loaded");
		// The banner is marked as showing on load, so if the status is empty, the next Update
		// hides it.
		isShowing = true;
		bannerReady = true;
	}
	
	void Update(){
		
		if (GameVar.gameStatus == string.Empty) {
			
			if (isShowing) {
				
				bannerView.Hide ();
				isShowing = false;
			}
			
			
		}else if (GameVar.gameStatus == "adsmode") {
			
			bannerView.Hide ();
			
			isShowing= false;
			
			
		} else if (bannerReady) {
			
			if (!isShowing) {
				
				bannerView.Show();
				
				isShowing=true;
				
			}
			
		}
		
	}
	
	
	
	
	
	private AdRequest createAdRequest()
	{
		// Registers test devices and a game keyword on the request.
		return new AdRequest.Builder()
			.AddTestDevice ("SIMULATOR")         // My test device.
				.AddTestDevice("YOUR_TEST_DEVICE_ID")  // My test device.
				.AddKeyword ("game")         // Make game ads more likely to appear...
				.Build ();
	}
	
	
	
	
}
