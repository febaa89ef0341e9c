#if UNITY_ANDROID

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal interface IAdListener
	{
		void FireAdLoaded();

		void FireAdFailedToLoad(string message);

		void FireAdOpened();

		void FireAdClosing();

		void FireAdClosed();

		void FireAdLeftApplication();
	}

	internal interface IGoogleMobileAdsBannerClient
	{
		// Creates a banner view.
		void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
		
		// Loads an ad.
		void LoadAd(AdRequest request);
		
		// Shows the banner view.
		void ShowBannerView();
		
		// Hides the banner view.
		void HideBannerView();
		
		// Destroys the banner view.
		void DestroyBannerView();
	}

	internal interface IGoogleMobileAdsInterstitialClient
	{
		// Creates an interstitial ad.	
		void CreateInterstitialAd(string adUnitId);
		
		// Loads an ad.
		void LoadAd(AdRequest request);
		 
		// Checks if the interstitial ad is loaded.
		bool IsLoaded();
		
		// Shows the interstitial ad.
		void ShowInterstitial();

		// Destroys the interstitial ad.	
		void DestroyInterstitial();
	}
}

#endif
