/*
 * Keeps the player's coin balance in PlayerPrefs alongside a salted MD5 of it. On load, a mismatch
 * resets the balance to zero and saves. AddMoney takes signed deltas, so spending passes a
 * negative value.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMoney : MonoBehaviour {

	int money;
	public Text moneyTxt;
	
	void Start(){
		LoadMoney();
	}

	void LoadMoney(){
		string actualMoneyHash = null;
		string moneyHash = null;
		string saveStringKey = Utilities.moneyVerifyField;
		
		if(PlayerPrefs.HasKey("money")){
			money = PlayerPrefs.GetInt("money");
			moneyHash = Utilities.Md5Sum(money+string.Empty);
		}

		if(PlayerPrefs.HasKey(saveStringKey)){
			actualMoneyHash = PlayerPrefs.GetString(saveStringKey);
		}


		// With no stored money, no check runs and money stays 0. With money stored but the hash
		// key absent, the balance resets.
		if(moneyHash != null){
			if(!moneyHash.Equals(actualMoneyHash)){
				money = 0;
				SaveMoney();
			}
		}

		if(moneyTxt){
			moneyTxt.text = money.ToString();
		}
	}

	public int GetMoney(){
		return money;
	}

	public void AddMoney(int _money){
		money+= _money;
		SaveMoney();
		if(moneyTxt){
			moneyTxt.text = money.ToString();
		}
	}

	/// <summary>
	/// Both keys must be written together, or the next load treats the balance as tampered.
	/// </summary>
	void SaveMoney(){
		PlayerPrefs.SetInt("money", money);
		PlayerPrefs.SetString(Utilities.moneyVerifyField,
		                      Utilities.Md5Sum(money+string.Empty));
	}
}
