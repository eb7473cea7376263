/*
 * Stores one float score per level under "score" plus the level name, with a salted hash under a
 * parallel key. Loading returns 0 when nothing is stored. On a hash mismatch it returns 0 and
 * overwrites the stored pair with zero.
 */
using UnityEngine;

public class Score : MonoBehaviour {

	public float LoadScore(string levelName){
		float score = 0f;
		string savedStringHash = null;
		string scoreHash = null;
		
		if(PlayerPrefs.HasKey("score"+levelName)){
			score = PlayerPrefs.GetFloat("score"+levelName);
			// Hashes the float's ToString text, the same form SaveScore uses, so both sides must
			// format identically.
			scoreHash = Utilities.Md5Sum(score.ToString());
		}
		
		if(PlayerPrefs.HasKey(Utilities.scoreVerifyField + string.Empty + levelName)){
			savedStringHash = PlayerPrefs.GetString(Utilities.scoreVerifyField + string.Empty + levelName);
		}
		
		if(scoreHash != null){
			if(!scoreHash.Equals(savedStringHash)){
				score = 0f;
				SaveScore(levelName, 0f);
			}
		}
		return score;
	}

	public void SaveScore(string levelName,float score){
		PlayerPrefs.SetFloat("score"+levelName,score);
		PlayerPrefs.SetString(Utilities.scoreVerifyField + string.Empty + levelName,
		                      Utilities.Md5Sum(score.ToString()));
	}

}
