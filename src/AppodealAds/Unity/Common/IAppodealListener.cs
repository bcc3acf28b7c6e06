/*
 * Callback interfaces an ad integration implements to receive banner, interstitial, non-skippable,
 * skippable and rewarded video events, plus permission request results. Every ad type reports
 * load, load failure and show. All but banners report close, banners and interstitials report
 * click, and the video types report finish.
 */
namespace AppodealAds.Unity.Common
{
	public interface IBannerAdListener
	{
		void onBannerLoaded();
		void onBannerFailedToLoad();
		void onBannerShown();
		void onBannerClicked();
	}

	public interface IInterstitialAdListener
	{
		void onInterstitialLoaded();
		void onInterstitialFailedToLoad();
		void onInterstitialShown();
		void onInterstitialClosed();
		void onInterstitialClicked();
	}

	public interface INonSkippableVideoAdListener
	{
		void onNonSkippableVideoLoaded();
		void onNonSkippableVideoFailedToLoad();
		void onNonSkippableVideoShown();
		void onNonSkippableVideoFinished();
		void onNonSkippableVideoClosed();
	}

	public interface IPermissionGrantedListener
	{
		void writeExternalStorageResponse(int result);
		void accessCoarseLocationResponse(int result);
	}

	public interface IRewardedVideoAdListener
	{ 
		void onRewardedVideoLoaded();
		void onRewardedVideoFailedToLoad();
		void onRewardedVideoShown();
		/// <summary>
		/// The only ad callback that carries data: the reward amount and its name.
		/// </summary>
		void onRewardedVideoFinished(int amount, string name);
		void onRewardedVideoClosed();
	}

	public interface ISkippableVideoAdListener
	{ 
		void onSkippableVideoLoaded();
		void onSkippableVideoFailedToLoad();
		void onSkippableVideoShown();
		void onSkippableVideoFinished();
		void onSkippableVideoClosed();
	}
}
