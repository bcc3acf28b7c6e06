/*
 * Initializes the Appodeal SDK at scene start, switching off its location and storage permission
 * checks before calling initialize.
 */
using UnityEngine;

public class AppodealInit : MonoBehaviour
{
    private string appKey = "YOUR_APPODEAL_APP_KEY";

    void Start()
    {
        AppodealAds.Unity.Api.Appodeal.disableLocationPermissionCheck();
        AppodealAds.Unity.Api.Appodeal.disableWriteExternalStoragePermissionCheck();
        AppodealAds.Unity.Api.Appodeal.initialize(appKey, 1);
    }

}
