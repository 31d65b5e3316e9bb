/*
 * Drives the main menu scene. It restores the unlocked-level count from PlayerPrefs and enables
 * that many level buttons. Coroutines move between the main menu, a loading screen and level
 * select, toggling a fade panel around each swap. Choosing a level stores it in the static
 * currentLevel and loads its scene by build index after a loading pause. Interstitial ads are
 * requested at fixed points only while the ShowAds preference is 0, and button presses play a
 * sound and log analytics events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using Invector.CharacterController;

public class MainMenuController : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, so it is still null for scripts that read it in an earlier Awake.
	/// </summary>
	public static MainMenuController MMC;

	public int LevelsUnlocked;



	public AudioClip Button_Sound;
	public GameObject[] MMItems;
	public GameObject MMPanel;
	public GameObject[] LSItems;
	public GameObject LSPanel;
	public GameObject FadePanel;
	public GameObject[] allLevels;
	public GameObject loading;
	public GameObject NG_Splash;
	public GameObject SettingsPanel;

	public Button lowQ;
	public Button highQ;

	public int graphicsQuality;

	public static bool DirectLS;

	/// <summary>
	/// Static, so the chosen level index survives the scene load.
	/// </summary>
	public static int currentLevel;

	void OnEnable()
    {
        

	}

	// Use this for initialization
	void Start ()
	{
		MMC = GetComponent<MainMenuController>();
        Screen.SetResolution(1024, 576, true);
        // A first run unlocks one level. The saved count must not exceed allLevels.Length, or the
        // loop below indexes past the array.
        LevelsUnlocked = PlayerPrefs.GetInt ("LevelsUnlocked", 1);
	
			FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();

			for (int i = 0; i < MMItems.Length; i++)
			{
				MMItems [i].GetComponent<PlayUIAnim> ().Invoke ("PlayAnim", MMItems [i].GetComponent<PlayUIAnim> ().delay);
			}

			for (int i = 0; i < LevelsUnlocked; i++)
			{
				allLevels[i].GetComponent<Button>().interactable = true;
			}
		
	}

	public void CallMainMenuAd()
    {
		StartCoroutine(MainMenuAd());
    }

	public IEnumerator MainMenuAd()
    {
		Debug.Log("Main MEnu");
		// ShowAds reads 0 when it was never set, so ads show by default until another value is
		// stored.
		if (PlayerPrefs.GetInt("ShowAds") == 0)
		{
            yield return new WaitForSeconds(0);
			ConsoliAds.Instance.ShowInterstitial(0);
        }
		
	}


	public void PlayButton ()
	{
		GetComponent<AudioSource> ().PlayOneShot (Button_Sound);
		StartCoroutine ("MMToLS");
		Firebase.Analytics.FirebaseAnalytics.LogEvent("MainMenu:PlayClicked");
		
	}

	public void More()
	{
		GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        Application.OpenURL("http://app.mi.com/details?id=com.example.citygame");
        Firebase.Analytics.FirebaseAnalytics.LogEvent("MainMenu:Moreclicked");
    }

	public void Rate()
	{
		GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        Application.OpenURL("http://app.mi.com/details?id=com.example.citygame");
        Firebase.Analytics.FirebaseAnalytics.LogEvent("MainMenu:RateClicked");
    }

	public void NinjaWarLord()
    {
		GetComponent<AudioSource>().PlayOneShot(Button_Sound);
	}

	public void PrivacyPolicy()
	{
		GetComponent<AudioSource>().PlayOneShot(Button_Sound);
        Application.OpenURL("http://app.mi.com/details?id=com.example.citygame");
    }

	/// <summary>
	/// The fade panel toggles closed and open around each panel swap. The loading screen stays up 3
	/// s while the first interstitial is requested when ShowAds is 0.
	/// </summary>
	public IEnumerator MMToLS()
	{
		for (int i = 0; i < MMItems.Length; i++)
		{
			MMItems [i].GetComponent<PlayUIAnim> ().Invoke ("PlayAnim", MMItems [i].GetComponent<PlayUIAnim> ().delay);
		}
	
		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();

        yield return new WaitForSeconds (1);

		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		// Started by name alongside the panel swap, so the ad request does not delay the 3 second
		// loading screen.
		StartCoroutine("loading1Ad");
		
        loading.SetActive(true);
        MMPanel.SetActive (false);
       
		yield return new WaitForSeconds(3);

		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSeconds(1);
		LSPanel.SetActive (true);
		loading.SetActive(false);
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}
	
	public IEnumerator loading1Ad()
    {
		yield return new WaitForSeconds(0);
		if(PlayerPrefs.GetInt("ShowAds") == 0)
			ConsoliAds.Instance.ShowInterstitial(1);
		Debug.Log("Loading 1");
	}

	public void ExitFromMain()
    {
		FindObjectOfType<Exit>().ExitFunc();

    }

	public void BackToMM ()
	{
		GetComponent<AudioSource> ().PlayOneShot (Button_Sound);
		StartCoroutine ("LSToMM");
	}

	public IEnumerator LSToMM ()
	{
		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();

        yield return new WaitForSeconds (1);

		LSPanel.SetActive (false);
		MMPanel.SetActive (true);

		for (int i = 0; i < MMItems.Length; i++)
		{
			MMItems [i].GetComponent<PlayUIAnim> ().Invoke ("PlayAnim", MMItems [i].GetComponent<PlayUIAnim> ().delay);
		}

		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
	}

	/// <summary>
	/// levelno is used directly as the scene build index, and the banner is hidden before the
	/// transition starts.
	/// </summary>
	public void LoadLevel (int levelno)
	{
        currentLevel = levelno;
		StartCoroutine ("LoadingLevel", levelno);
		Firebase.Analytics.FirebaseAnalytics.LogEvent("MainMenu:LoadLevel " + levelno);
        AdsManager.instance.HideAdmobBanner();
    }

	/// <summary>
	/// The sequence is a 1 s fade, 1 s on the loading screen, the ad request, 2 s more, then the
	/// asynchronous scene load.
	/// </summary>
	public IEnumerator LoadingLevel (int levelno)
	{
		FadePanel.GetComponent<EasyTween> ().OpenCloseObjectAnimation ();
		yield return new WaitForSeconds (1);
		FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		LSPanel.SetActive(false);
		MMPanel.SetActive(false);

		loading.SetActive (true);
     
        yield return new WaitForSeconds(1);

		StartCoroutine("loading2Ad");

        yield return new WaitForSeconds(2);

        SceneManager.LoadSceneAsync (levelno);
	}

	public IEnumerator loading2Ad()
    {
		yield return new WaitForSeconds(0);
		if(PlayerPrefs.GetInt("ShowAds") == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(2);
		}
		Debug.Log("Loading 2");
	}

	public void RewardComplete ()
	{
		// Unlocks one more level, up to all of them.
		if (LevelsUnlocked < allLevels.Length)
		{
			Debug.Log("RewardComplete" + PlayerPrefs.GetInt("LevelsUnlocked",1));
			// Increments the saved value rather than the field and then reads it back, so the
			// field and PlayerPrefs stay in step. With 3 of 10 unlocked, the count becomes 4 and
			// buttons 0 to 3 are enabled.
			PlayerPrefs.SetInt ("LevelsUnlocked", PlayerPrefs.GetInt ("LevelsUnlocked", 1) + 1);
            Debug.Log("afterRewardComplete" + PlayerPrefs.GetInt("LevelsUnlocked", 1));
			LevelsUnlocked =  PlayerPrefs.GetInt ("LevelsUnlocked", 1);
			Debug.Log(LevelsUnlocked);
			for (int i = 0; i < LevelsUnlocked; i++)
			{
				allLevels [i].GetComponent<Button> ().interactable = true;
			}
		}
	}

	public void UnlockedAllLevels ()
	{
		// Marks every level unlocked in both PlayerPrefs and the field.
		PlayerPrefs.SetInt ("LevelsUnlocked", allLevels.Length);
		LevelsUnlocked = allLevels.Length;
		for (int i = 0; i < allLevels.Length; i++)
		{
			allLevels [i].GetComponent<Button> ().interactable = true;
		}
	}

	public void Settings()
    {
		SettingsPanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}

	/// <summary>
	/// Stores the choice under Graphics, 0 for low and 1 for high, and disables the button for the
	/// current setting.
	/// </summary>
	public void LowQ()
    {
		PlayerPrefs.SetInt("Graphics", 0);
		lowQ.interactable = false;
		highQ.interactable = true;
	}

	public void HighQ()
    {
		PlayerPrefs.SetInt("Graphics", 1);
		lowQ.interactable = true;
		highQ.interactable = false;
	}
}
