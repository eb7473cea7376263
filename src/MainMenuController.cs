/*
 * Runs the main menu. It loads the play and exit scenes, opens optional rating and social links,
 * and forwards More Games and leaderboard requests to AdsManager and Social2. It also toggles a
 * two-value language setting. That setting is stored under "lang", and GameController reads the
 * same key to decide whether to show the tutorial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour {
	
	public GameObject langGO;
	
	public string playLevel;
	public string exitLevel;
	public string bundleIdentifier;
	public string vkLink;
	public string fbLink;
	
	private int lang;
	private Text langTxt;
	
	private void Start () {
		langTxt = langGO.GetComponentInChildren<Text> ();
		// With no saved value, lang stays 0 and shows "Ru".
		if (PlayerPrefs.HasKey ("lang")) {
			lang = PlayerPrefs.GetInt ("lang");
		}
		if (lang == 0) {
			langTxt.text = "Ru";
		}
		else {
			langTxt.text = "En";
		}
	}
	
	public void OnBtnPlay() {
		SceneManager.LoadScene(playLevel);
	}
	
	public void OnBtnMore() {
		if (AdsManager.Instance) {
			AdsManager.Instance.ShowAds (Location.MoreGames);
		}
	}
	
	public void OnBtnRate() {
		// An empty identifier only logs a message.
		if (bundleIdentifier != string.Empty && !bundleIdentifier.Equals (string.Empty))
			Application.OpenURL ("https://play.google.com/store/apps/details?id=" + bundleIdentifier);
		else
			Debug.Log ("Google Play Game Link not defined");
	}
	
	public void OnBtnExit() {	
		// Sign-out happens before the exit scene is loaded.
		if (Social2.Instance)
			Social2.Instance.SignOut ();	

		SceneManager.LoadScene(exitLevel);
	}
	
	public void OnBtnVk() {
		if (vkLink != string.Empty && !vkLink.Equals (string.Empty))
			Application.OpenURL (vkLink);
		else
			Debug.Log ("VK Link not defined");
	}
	
	public void OnBtnFb() {
		if (fbLink != string.Empty && !fbLink.Equals (string.Empty)) 
			Application.OpenURL (fbLink);
		else
			Debug.Log ("FB Link not defined");
	}
	
	public void OnBtnLeaderboard() {
		if (Social2.Instance)
			Social2.Instance.ShowLeaderboard ();
	}
	
	/// <summary>
	/// Cycles 0 → 1 → 0 and saves immediately, so the next game scene reads the new value.
	/// </summary>
	public void OnBtnLang() {
		lang++;
		if (lang > 1) {
			lang = 0;
		}
		
		if (lang == 0) {
			langTxt.text = "Ru";
		}
		else {
			langTxt.text = "En";
		}
		
		PlayerPrefs.SetInt ("lang", lang);
	}
}
