/*
 * Runs the table shop in the same pattern as the cup shop, using the "table" and "table{n}open"
 * keys and a single slot image. Init redraws the slot, the buttons and the price for the browsed
 * index, and runs after each index change. Buying deducts through PlayerMoney, then selects the
 * table.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectTableController : MonoBehaviour {
	
	public GameObject tableSlot;
	public Sprite[] tables;
	public int[] price;
	public GameObject selectedLbl;
	public GameObject selectBtn;
	public GameObject buyBtn;
	public GameObject priceLbl;

	/// <summary>
	/// Both indexes default to 0 when no "table" key is saved.
	/// </summary>
	int currentNum;
	int selectedNum;
	int currentPrice;

	PlayerMoney playerMoney;
	
	void Awake(){
		playerMoney = GetComponent<PlayerMoney>();
	}
	
	void Start () {
		
		if(PlayerPrefs.HasKey("table")){
			
			selectedNum = PlayerPrefs.GetInt("table");
			currentNum = selectedNum;
		}
		
		Init();
	}
	
	public void OnBtnSelectTable(){
		PlayerPrefs.SetInt("table", currentNum);
		selectBtn.SetActive(false);
		selectedLbl.SetActive(true);
		selectedNum = currentNum;
	}
	
	public void OnBtnBuyTable(){
		// Fails silently when the balance is below the price.
		if(playerMoney.GetMoney() >= currentPrice){
			playerMoney.AddMoney(-currentPrice);
			// Hides the lock overlay, the slot's first child.
			tableSlot.transform.GetChild(0).gameObject.SetActive(false);
			buyBtn.SetActive(false);
			PlayerPrefs.SetInt("table"+currentNum+"open",1);
			OnBtnSelectTable();
		}
	}
	
	public void OnBtnNextTable(){
		// With three tables, next from index 2 wraps to 0.
		currentNum++;
		if(currentNum >= tables.Length){
			currentNum = 0;
		}
		Init();
	}
	
	public void OnBtnPrevTable(){
		currentNum--;
		if(currentNum < 0){
			currentNum = tables.Length-1;
		}
		Init();
	}
	
	void Init(){
		tableSlot.GetComponent<Image>().sprite = tables[currentNum];
		
		// Table 0 counts as owned without a purchase.
		if(PlayerPrefs.HasKey("table"+currentNum+"open") || currentNum == 0){
			tableSlot.transform.GetChild(0).gameObject.SetActive(false);
			buyBtn.SetActive(false);
			
			if(currentNum == selectedNum){
				selectBtn.SetActive(false);
				selectedLbl.SetActive(true);
			}else{
				selectBtn.SetActive(true);
				selectedLbl.SetActive(false);
			}
		}else{
			tableSlot.transform.GetChild(0).gameObject.SetActive(true);
			selectBtn.SetActive(false);
			buyBtn.SetActive(true);
			selectedLbl.SetActive(false);
		}
		
		// price needs an entry for every table index.
		currentPrice = price[currentNum];
		
		priceLbl.GetComponent<Text>().text = currentPrice.ToString() + " games";
		
	}
}
