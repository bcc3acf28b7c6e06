// Stand-in for the Appodeal ad SDK (AppodealAds.Unity.Api/Android/Common). No ad network exists
// here: initialize does nothing, isLoaded answers false and show shows nothing.
namespace AppodealAds.Unity.Common
{
	public interface IAppodealAdsClient
	{
		void initialize(string appKey, int adTypes);
		bool isLoaded(int adTypes);
		bool show(int adTypes);
		void disableLocationPermissionCheck();
		void disableWriteExternalStoragePermissionCheck();
	}
}

namespace AppodealAds.Unity.Android
{
	public class AndroidAppodealClient : AppodealAds.Unity.Common.IAppodealAdsClient
	{
		public void initialize(string appKey, int adTypes) { }
		public bool isLoaded(int adTypes) { return false; }
		public bool show(int adTypes) { return false; }
		public void disableLocationPermissionCheck() { }
		public void disableWriteExternalStoragePermissionCheck() { }
	}
}

namespace AppodealAds.Unity.Api
{
	public class Appodeal
	{
		static readonly AppodealAds.Unity.Common.IAppodealAdsClient client = new AppodealAds.Unity.Android.AndroidAppodealClient();
		public static void initialize(string appKey, int adTypes) { client.initialize(appKey, adTypes); }
		public static bool isLoaded(int adTypes) { return client.isLoaded(adTypes); }
		public static bool show(int adTypes) { return client.show(adTypes); }
		public static void disableLocationPermissionCheck() { client.disableLocationPermissionCheck(); }
		public static void disableWriteExternalStoragePermissionCheck() { client.disableWriteExternalStoragePermissionCheck(); }
	}
}
