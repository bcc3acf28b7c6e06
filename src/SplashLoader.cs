/*
 * Shows a splash screen, then loads the menu. Start bumps the launch counter in PlayerPrefs and
 * clears the rate-message flag. It then enables one background and one logo: tablet art only on
 * Android screens over 6.5 inches diagonal, and the Russian or English logo by current language.
 * Finally Start arms the timer that Update counts down before calling LoadMenu.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class SplashLoader : MonoBehaviour 
{
	[Header("FullHD [1920x1080] settings:")]
	public GameObject fullhd_background;
	public GameObject fullhd_LogoRU;
	public GameObject fullhd_LogoEN;

	[Space(5)]
	[Header("Tablet [4x3] settings:")]
	public GameObject tablet_background;
	public GameObject tablet_LogoRU;
	public GameObject tablet_LogoEN;

	// Menu load timer
	private bool menuLoadTimerOn = false;
	private float menuLoadTimer = 1.5f;

	// Device working params
	public static float DeviceDiagonalSizeInInches () {
		
		float screenWidth = Screen.width / Screen.dpi;
		float screenHeight = Screen.height / Screen.dpi;
		
		float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));
		
		return diagonalInches;
	}

	// Load menu
	private void LoadMenu () {
		SceneManager.LoadScene ("MenuScene");
	}

	void Update () 
	{
		if (menuLoadTimerOn) {
			if (menuLoadTimer > 0) {
				menuLoadTimer -= Time.deltaTime;
			} else {
				menuLoadTimerOn = false;

				LoadMenu ();
			}
		}


	}

	void Start () 
	{
		// set launch
		PlayerPrefs.SetInt ("GameLaunch", PlayerPrefs.GetInt ("GameLaunch", 0) + 1);
		PlayerPrefs.SetInt ("RateMessageShown", 0);

		// Select menu sprites
		if (Localisation.GetCurrentLanguage () == Languages.Russian) {

			if (Application.platform == RuntimePlatform.Android && DeviceDiagonalSizeInInches () > 6.5f) {
				fullhd_background.SetActive (false);
				tablet_background.SetActive (true);

				tablet_LogoEN.SetActive (false);
				tablet_LogoRU.SetActive (true);
			} else {
				tablet_background.SetActive (false);
				fullhd_background.SetActive (true);

				fullhd_LogoEN.SetActive (false);
				fullhd_LogoRU.SetActive (true);
			}

		} else {

			if (Application.platform == RuntimePlatform.Android && DeviceDiagonalSizeInInches() > 6.5f) {
				fullhd_background.SetActive (false);
				tablet_background.SetActive (true);

				tablet_LogoEN.SetActive (true);
				tablet_LogoRU.SetActive (false);
			} else {
				tablet_background.SetActive (false);
				fullhd_background.SetActive (true);

				fullhd_LogoEN.SetActive (true);
				fullhd_LogoRU.SetActive (false);
			}

		}
		// end select menu spites

		menuLoadTimerOn = true;
	}
}
