/*
 * Builds the level select screen from saved best times. A non-zero time for a level shows it with
 * two decimals and unlocks the next level's button. A zero time clears the text and locks the next
 * level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectLevelController : MonoBehaviour {

	public string[] sceneName;
	public Text[] records;
	public Image[] locker;
	public string backSceneName;
	Score score;
	
	void Start () {
		score = GetComponent<Score>();
		
		for(int i = 0; i<sceneName.Length; i++){
			
			float tme = score.LoadScore(sceneName[i]);
			if(tme != 0f){
				records[i].text = tme.ToString("0.00");
				
				// The bounds check skips unlocking past the last lock entry.
				if(i+1 < locker.Length){
					locker[i+1].enabled = false;
					locker[i+1].transform.parent.GetComponent<Button>().interactable = true;
				}
					
			}else{
				records[i].text = string.Empty;
				
				if(i+1 < locker.Length){
					locker[i+1].enabled = true;
					locker[i+1].transform.parent.GetComponent<Button>().interactable = false;
				}
			}
		}
		// The first level's lock image is hidden regardless of scores.
		locker[0].enabled = false;
	}
	
	/// <summary>
	/// num is 1-based: button 1 loads sceneName[0].
	/// </summary>
	public void SelectLevel(int num){
		SceneManager.LoadScene(sceneName[num-1]);
	}
	
	public void OnBtnBack(){
		SceneManager.LoadScene(backSceneName);
	}
}
