/*
 * Manages Chartboost interstitials and rewarded videos from Chartboost or Unity Ads, using static
 * state that persists across scene loads. Each Start adds to bannerCont and caches an interstitial
 * once bannerCont+1 reaches nextAdShow. Update then flags bannerReady when an interstitial is
 * available. ShowAD shows it, resets the count and picks the next gap. PlayVideo tries one reward
 * provider, falls back to the other and alternates between calls. It reports through videoStatus:
 * empty while pending, then completed or fail.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using ChartboostSDK;


public class iADS : MonoBehaviour {

	public static iADS instance;

	public static int bannerCont;
	public static bool bannerReady;
	
	public static bool isShowingAds;	
	
	public static int nextAdShow;

	public static bool first;
	public static bool firstVideo;
	public static int whatVideoToShow;

	void Start(){
		
		instance = this;
		GameVar.FindGAv3();
		
		if (!GameVar.NO_ADS) {
			
			
			
			bannerCont++;
			
			
			// first is static, so the interstitial handlers are attached once per run rather than
			// once per scene.
			if (!first) {
				
				nextAdShow = 2;
				
				first = true;
				Chartboost.didCacheInterstitial += didCacheInterstitial;
				Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
				
			}
			
			
			// Caching happens one load ahead. With nextAdShow 2, the first Start brings bannerCont
			// to 1, and 1+1 >= 2 triggers caching.
			if (bannerCont+1 >= nextAdShow) {
				Chartboost.cacheInterstitial(CBLocation.Default);
			}
			
			
		}
		
		
		// Provider setup and the reward handlers also run once per run, guarded by the static
		// firstVideo.
		if (!firstVideo) {//first time
			
			
			firstVideo = true;
			
			whatVideoToShow = Random.Range(0,1);
			
			Debug.Log("Initializing rewarded video");
			if (Advertisement.isSupported) {
				Debug.Log("UnityAds platform supported");
				Advertisement.Initialize("YOUR_UNITYADS_GAME_ID", false);
				Advertisement.allowPrecache = true;
			} else {
				Debug.Log("UnityAds platform not supported");
			}
			
			
			Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
			Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
			Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
			Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
			
		}
		
		if (!Chartboost.hasRewardedVideo (CBLocation.Default)) {
			
			Debug.Log ("Caching Charboost rewarded video");
			Chartboost.cacheRewardedVideo(CBLocation.Default);
			
		}
		
		
		videoStatus = string.Empty;
		
	}
	
	void Update(){
		
		if (bannerCont+1 >= nextAdShow) {
			
			if (Chartboost.hasInterstitial (CBLocation.Default)) {
				
				if (!bannerReady) {
					bannerReady = true;
				}
				
			}
			
		}
		
	}
	
	void didCompleteRewardedVideo(CBLocation location, int val)
	{
		Debug.Log ("Chartboost video COMPLETED");
		GameVar.gameStatus = "adsmodeEND";
		videoStatus = "completed";
	}
	void didCloseRewardedVideo(CBLocation location)
	{
		Debug.Log ("Charboost video CANCELED");
		videoStatus = "fail";
	}
	
	public static bool ChartboostVideoAvailable(){
		
		return Chartboost.hasRewardedVideo(CBLocation.Default);
	}
	
	public static string videoStatus=string.Empty;
	
	public static void PlayVideo(){
		
		
		//0=unityads ,1=chartboost 
		
		if (whatVideoToShow == 0 && !Advertisement.isReady(null)) {
			Debug.Log ("UnityAds was selected but is not available");
			whatVideoToShow = 1;
		}
		
		// Together with the check above, this switches away from a provider that has nothing
		// ready. If neither provider is ready, the Unity Ads branch below reports fail.
		if (whatVideoToShow == 1 && !Chartboost.hasRewardedVideo(CBLocation.Default)) {
			Debug.Log ("Chartboost was selected but is not available");
			whatVideoToShow = 0;
		}
		
		if (whatVideoToShow == 0) {//UNITYADS
			if (!Advertisement.isReady(null)) {
				
				Debug.Log ("UnityAds video is not available");
				videoStatus = "fail";
			} else {
				Adjust.trackEvent("YOUR_ADJUST_EVENT_TOKEN");
				
				Debug.Log ("Showing UnityAds video rewarded");
				//unityads
				Advertisement.Show("rewardedVideoZone", new ShowOptions {
					pause = true,
					resultCallback = result => {
						Debug.Log ("************ RESULT:"+result.ToString());
						// The result is compared by its string form, and only Finished counts as
						// completed. Both outcomes set gameStatus to adsmodeEND.
						if (result.ToString()=="Finished"){
							Debug.Log ("UnityADS video completed");
							GameVar.gameStatus = "adsmodeEND";
							videoStatus = "completed";
						}else {
							Debug.Log ("UnityADS video failed");
							GameVar.gameStatus = "adsmodeEND";
							videoStatus = "fail";
						}
					}
				});
			}


			
		} else if (whatVideoToShow == 1) {


			if (!Chartboost.hasRewardedVideo(CBLocation.Default)){

				Debug.Log ("Chartboost video is not available");
				videoStatus="fail";

		
			} else {
			Adjust.trackEvent("YOUR_ADJUST_EVENT_TOKEN");

			Debug.Log ("Showing Charboost video rewarded");
			// The Chartboost outcome arrives later, through didCompleteRewardedVideo or
			// didCloseRewardedVideo.
			Chartboost.showRewardedVideo(CBLocation.Default);


			}
			
		}
		
		// Moves on to the other provider after the one just tried, wrapping 1 back to 0.
		whatVideoToShow++;
		if (whatVideoToShow>1){
			whatVideoToShow=0;
		}
		
	}
	
	void OnFullScreenLoaded(){
		bannerReady = true;
	}
	
	/// <summary>
	/// Clears the ready and showing flags before the next interstitial cycle.
	/// </summary>
	public static void ReloadAD(){
		
		bannerReady = false;
		isShowingAds=false;
		
	}
	
	public static void ShowAD(){
		
		if (!GameVar.NO_ADS) {
			
			
			Adjust.trackEvent("YOUR_ADJUST_EVENT_TOKEN");
			Chartboost.showInterstitial(CBLocation.Default);
			isShowingAds = true;
			bannerCont = 0;
			
			// Random.Range with integers excludes the upper bound, so the next gap is 2, 3 or 4
			// loads.
			nextAdShow = Random.Range (2, 5);
			
			
			
		}
	}
	
	private void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error) {
		Debug.Log( string.Format( "didFailToLoadRewardedVideo: {0} at location {1}", error, location ) );
	}
	
	private void didCacheRewardedVideo(CBLocation location) {
		Debug.Log( "chartboost video rewarded ready" );
	}

	
	private void didCacheInterstitial(CBLocation location) {
		Debug.Log( "chartboost banner ready" );
		bannerReady = true;
	}

	private void didFailToLoadInterstitial(CBLocation location, CBImpressionError error) {
		Debug.Log( string.Format( "didFailToLoadInterstitial: {0} at location {1}", error, location ) );
	}
}
