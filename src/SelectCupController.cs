/*
 * Drives the cup decal shop. The arrows cycle the browsed index with wraparound, and Init redraws
 * the middle slot for it. Unopened decals show a lock overlay and a buy button. Index 0 and any
 * index with a "decal{n}open" key count as owned. Buying charges PlayerMoney, marks the decal open
 * and selects it. Selecting persists the index under "decal".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectCupController : MonoBehaviour {
	
	public string nextSceneName;
	public string prevSceneName;
	public GameObject[] decalSlot;
	public Sprite[] decals;
	public int[] price;
	public GameObject selectedLbl;
	public GameObject selectBtn;
	public GameObject buyBtn;
	public GameObject priceLbl;

	public GameObject selectCupGui;
	public GameObject selectTableGui;

	/// <summary>
	/// currentNum is the decal being viewed and selectedNum the saved choice. Both stay 0 when no
	/// "decal" key exists.
	/// </summary>
	int currentNum;
	int selectedNum;
	int currentPrice;

	PlayerMoney playerMoney;
	
	/// <summary>
	/// Resolved in Awake so it is ready before any button handler runs.
	/// </summary>
	void Awake(){
		playerMoney = GetComponent<PlayerMoney>();
	}
	
	void Start () {
		
		if(PlayerPrefs.HasKey("decal")){
			
			selectedNum = PlayerPrefs.GetInt("decal");
			currentNum = selectedNum;
		}
		
		Init();
	}
	
	public void OnBtnPlay(){
		SceneManager.LoadScene(nextSceneName);
	}
	
	public void OnBtnBack(){
		SceneManager.LoadScene(prevSceneName);
	}
	
	public void OnBtnSelectCup(){
		PlayerPrefs.SetInt("decal", currentNum);
		selectBtn.SetActive(false);
		selectedLbl.SetActive(true);
		selectedNum = currentNum;
	}
	
	public void OnBtnBuyCup(){
		// Unaffordable purchases do nothing: with 10 coins and price 15 the branch is skipped.
		if(playerMoney.GetMoney() >= currentPrice){
			playerMoney.AddMoney(-currentPrice);
			buyBtn.SetActive(false);
			// The first child of the middle slot is the lock overlay.
			decalSlot[1].transform.GetChild(0).gameObject.SetActive(false);
			PlayerPrefs.SetInt("decal"+currentNum+"open",1);
			OnBtnSelectCup();
		}
	}
	
	public void OnBtnNextCup(){
		// Wraps around; with four decals, next from index 3 goes to 0.
		currentNum++;
		if(currentNum >= decals.Length){
			currentNum = 0;
		}
		Init();
	}
	
	public void OnBtnPrevCup(){
		currentNum--;
		if(currentNum < 0){
			currentNum = decals.Length-1;
		}
		Init();
	}
	
	void Init(){
		decalSlot[1].GetComponent<Image>().sprite = decals[currentNum];
		
		// Index 0 counts as owned even without an open key.
		if(PlayerPrefs.HasKey("decal"+currentNum+"open") || currentNum == 0){
			decalSlot[1].transform.GetChild(0).gameObject.SetActive(false);
			buyBtn.SetActive(false);
			
			if(currentNum == selectedNum){
				selectBtn.SetActive(false);
				selectedLbl.SetActive(true);
			}else{
				selectBtn.SetActive(true);
				selectedLbl.SetActive(false);
			}
		}else{
			decalSlot[1].transform.GetChild(0).gameObject.SetActive(true);
			selectBtn.SetActive(false);
			buyBtn.SetActive(true);
			selectedLbl.SetActive(false);
		}
		
		// price must have at least as many entries as decals.
		currentPrice = price[currentNum];
		
		priceLbl.GetComponent<Text>().text = currentPrice.ToString() + " games";
		
	}

	/// <summary>
	/// Shows the cup panel and hides the table panel; OnBtnSelectTables does the reverse.
	/// </summary>
	public void OnBtnSelectCups(){
		selectCupGui.SetActive(true);
		selectTableGui.SetActive(false);
	}

	public void OnBtnSelectTables(){
		selectCupGui.SetActive(false);
		selectTableGui.SetActive(true);
	}

	public void OnBtnSelectBackgrounds(){

	}
}
