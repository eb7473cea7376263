/*
 * Drives a timed, multi-level cup-assembly round. LevelInit binds the current level's panels and
 * slot arrays and counts the active outlines. The first StartStopTimer press starts the clock and
 * calls NextStep, and later NextStep and PrevStep calls walk the outlines, alternating which side
 * panel is shown. When the outlines run out, assembly ends and NextSlot walks the slot indices
 * back up. When both indices reach their array lengths, the level ends and the NewLevel coroutine
 * sets up the next one. After the last level, a StartStopTimer press stops the clock, awards
 * money, and saves and reports any best time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class GameController : MonoBehaviour {
	public int sceneNum;
	
	public Text timerTxt;
	public Button startStopBtn;
	public Text counterTxt;
	public Text winGuiTime;
	
	public GameObject leftPanel;
	public GameObject rightPanel;
	public GameObject[] leftSlots;
	public GameObject[] rightSlots;
	public GameObject[] levels;
	
	private float currentTime;
	private bool sendTime;
	private bool timerStarted;
	
	/// <summary>
	/// Counts down from the outline total. NextStep compares the value before decrementing, so with
	/// 4 outlines the calls see 4, 3, 2, 1, and the fifth call sees 0 and ends assembly.
	/// </summary>
	private int outlinesCount;
	/// <summary>
	/// Both side indices start at their array lengths, drop during assembly and climb back in
	/// NextSlot. When both equal their lengths again, the level is done.
	/// </summary>
	private int curLeftSlot;
	private int curRightSlot;
	
	/// <summary>
	/// Chooses which side panel is shown next and is flipped after each side is shown.
	/// </summary>
	private bool activeleftPanel;

	private GameObject[] outlines;
	private GameObject[] slots;
	
	private int curLevelNum;
	private bool allLevelsCompleted;
	
	private bool pause;
	
	public GameObject tutorialGui;
	public GameObject gameGui;
	public GameObject pauseGui;
	public GameObject winGui;
	
	public GameObject newHighscoreLbl;

	/// <summary>
	/// True while outlines are being filled. Cup reads it to decide which cups may be dragged.
	/// </summary>
	[HideInInspector]
	public bool assembleMode = true;
	
	private string prefaceTimer = string.Empty;
	
	private Score score;
	
	public Sprite[] decals;
	public Sprite[] tables;
	public GameObject table;
	private string menuSceneName = "menu";

	
	/// <summary>
	/// Binding level 0 in Awake means its fields are ready before any Start runs.
	/// </summary>
	private void Awake() {
		score = GetComponent<Score>();
		
		LevelInit();
	}

	private void Start () {
		TutorialInit();
	}
	
	/// <summary>
	/// The stored index must lie within decals. It is applied to every active object tagged Decal.
	/// </summary>
	private void DecalInit() {		
		int num = 0;
		if (PlayerPrefs.HasKey ("decal")) {
			num = PlayerPrefs.GetInt("decal");
		}
		GameObject[] go = GameObject.FindGameObjectsWithTag ("Decal");
		foreach (GameObject g in go) {
			g.GetComponent<Image>().sprite = decals[num];
		}
	}
	
	private void TableInit() {
		int num = 0;
		if (PlayerPrefs.HasKey ("table")) {
			num = PlayerPrefs.GetInt("table");
		}
		table.GetComponent<Image>().sprite = tables[num];
	}
	
	private void TutorialInit() {
		int lang = 0;
		if (PlayerPrefs.HasKey ("lang")) {
			lang = PlayerPrefs.GetInt("lang");
		}
		
		// The tutorial stays up only for lang 0, the value MainMenuController labels "Ru". Any
		// other value dismisses it at once.
		if (lang == 0) {
		}
		else {
			OnBtnTutorialOk();	
		}
	}
	
	private void LevelInit() {
		GameObject level = levels[curLevelNum];
		level.SetActive(true);
		Level lvl = level.GetComponent<Level>();
		
		DecalInit();
		TableInit();
		
		// For example, the second of five levels shows "2/5".
		counterTxt.text = (curLevelNum + 1).ToString() + "/" + levels.Length.ToString();
		leftSlots = lvl.leftSlots;
		rightSlots = lvl.rightSlots;
		leftPanel = lvl.leftPanel;
		rightPanel = lvl.rightPanel;

		// FindGameObjectsWithTag returns only active objects, so only the active level's outlines
		// and slots are counted.
		outlines = GameObject.FindGameObjectsWithTag("Outline");
		slots = GameObject.FindGameObjectsWithTag ("Slot");
		
		outlinesCount = outlines.Length;
		curLeftSlot = leftSlots.Length;
		curRightSlot = rightSlots.Length;
		assembleMode = true;
	}
	
	private void Update () {
		if (timerStarted) {
			currentTime += Time.deltaTime;
			timerTxt.text = prefaceTimer + currentTime.ToString("0.00");
		}
	}
	
	/// <summary>
	/// The first press starts the clock. Later presses stop it only after every level is complete;
	/// until then they just log and the clock keeps running.
	/// </summary>
	public void StartStopTimer() {
		
		if (!timerStarted) {
			startStopBtn.GetComponentInChildren<Text>().text = "Stop";
			NextStep();
		}
		else if (allLevelsCompleted) {
			startStopBtn.GetComponentInChildren<Text>().text = "Start";
			
			leftPanel.SetActive(true);
			rightPanel.SetActive(true);
			
			GetComponent <PlayerMoney>().AddMoney(1);
			
			winGui.SetActive (true);
			winGuiTime.text = currentTime.ToString("0.00");
			
			// A stored 0 counts as "no record", and otherwise a lower time wins. The mission-end
			// ad is requested only for a new best.
			if (currentTime < score.LoadScore(SceneManager.GetActiveScene().name) ||
			    score.LoadScore(SceneManager.GetActiveScene().name) == 0f) {
				score.SaveScore(SceneManager.GetActiveScene().name, currentTime);
				newHighscoreLbl.SetActive (true);
				
				if (Social2.Instance)
					Social2.Instance.ReportScore(sceneNum, currentTime*100f);
				
				if (AdsManager.Instance) {
					AdsManager.Instance.ShowAds (Location.MissionEnd);
				}
			}
		}
		else {
			Debug.Log ("Not all");
			return;
		}
		timerStarted = !timerStarted;
	}
	
	public void NextStep() {
		if (outlinesCount-- == 0) {
			assembleMode = false;
			
			if (!activeleftPanel) {
				curRightSlot--;
				rightSlots[curRightSlot].transform.SetSiblingIndex(-1);
			}
			else {
				curLeftSlot--;
				leftSlots[curLeftSlot].transform.SetSiblingIndex(-1);
			}
			
			foreach (GameObject go in outlines) {
				go.GetComponent<Image>().enabled = false;
			}
			foreach (GameObject go in slots) {
				go.GetComponent<Image>().enabled = true;
			}
			
			NextSlot ();
		}
		else if (outlinesCount == outlines.Length - 1) {
			leftPanel.SetActive(false);
			rightPanel.SetActive(false);
		}
		else {
			// A side is picked only when both panels are hidden. The right side is checked last,
			// so if both sides have an empty slot the right one wins.
			if (!leftPanel.activeSelf && !rightPanel.activeSelf) {
				foreach (GameObject go in leftSlots) {
					if (go.transform.childCount == 0) {
						activeleftPanel = true;
						break;
					}
				}
				foreach (GameObject go in rightSlots) {
					if (go.transform.childCount == 0) {
						activeleftPanel = false;
						break;
					}
				}
			}
			
			leftPanel.SetActive(activeleftPanel);
			rightPanel.SetActive(!activeleftPanel);
			
			if (!activeleftPanel) {
				curRightSlot--;
				rightSlots[curRightSlot].transform.SetSiblingIndex(-1);
			}
			else {
				curLeftSlot--;
				leftSlots[curLeftSlot].transform.SetSiblingIndex(-1);
			}

			activeleftPanel = !activeleftPanel;
		}
	}
	
	/// <summary>
	/// Undoes one assembly step and does nothing once assembly has ended. Returning to
	/// outlines.Length - 1 hides the panels again, and the index guards stop at the array length.
	/// </summary>
	public void PrevStep() {
		if (assembleMode) {
			if (++outlinesCount == outlines.Length - 1) {
				leftPanel.SetActive(false);
				rightPanel.SetActive(false);
			}
			else {
				leftPanel.SetActive(!activeleftPanel);
				rightPanel.SetActive(activeleftPanel);
			}
			
			if (!activeleftPanel) {
				if (curRightSlot == rightSlots.Length)
					return;
				rightSlots[curRightSlot].transform.SetSiblingIndex(-1);
				curRightSlot++;
				if (curRightSlot == rightSlots.Length)
					return;
				rightSlots[curRightSlot].transform.SetSiblingIndex(-1);
			}
			else {
				if (curLeftSlot == leftSlots.Length)
					return;
				leftSlots[curLeftSlot].transform.SetSiblingIndex(-1);
				curLeftSlot++;
				if (curLeftSlot == leftSlots.Length)
					return;
				leftSlots[curLeftSlot].transform.SetSiblingIndex(-1);
				
			}
		}
	}
	
	public void NextSlot() {
		// Both indices back at their lengths means every slot has been revisited, so the level is
		// complete.
		if (curLeftSlot == leftSlots.Length && curRightSlot == rightSlots.Length)
		{
			// The old level is deactivated before LevelInit runs, so the tag search skips its
			// outlines and slots.
			levels[curLevelNum].SetActive (false);
			curLevelNum++;
			if (curLevelNum == levels.Length) {
				LevelWin();
				return;
			}
			levels[curLevelNum].SetActive (true);
			// The coroutine is started by its string name, so it must match the NewLevel method.
			StartCoroutine("NewLevel");
			return;
		}
		
		if (!assembleMode) {
			if (activeleftPanel) {
				if (curLeftSlot < leftSlots.Length)
					leftSlots[curLeftSlot++].transform.SetSiblingIndex(-1);
			}
			else if (!activeleftPanel) {
				if (curRightSlot < rightSlots.Length)
					rightSlots[curRightSlot++].transform.SetSiblingIndex(-1);
			}
		}
		
		ChangeSidePanel();
	}
	
	/// <summary>
	/// After 0.1 s, rebinds to the new level, switches side and takes the first step.
	/// </summary>
	private IEnumerator NewLevel() {
		yield return new WaitForSeconds (0.1f);
		LevelInit();
		ChangeSidePanel();
		NextStep();
	}
	
	/// <summary>
	/// Shows the side opposite the flag, then flips the flag.
	/// </summary>
	private void ChangeSidePanel() {
		leftPanel.SetActive(!activeleftPanel);
		rightPanel.SetActive(activeleftPanel);
		activeleftPanel = !activeleftPanel;
	}
	
	private void LevelWin() {
		allLevelsCompleted = true;
	}
	
	public void ActivatePanels(bool active) {
		if (active) {
			foreach (GameObject go in leftSlots) { go.GetComponent<Image>().enabled = true; }
			foreach (GameObject go in rightSlots) { go.GetComponent<Image>().enabled = true; }
		}
		else {
			foreach (GameObject go in leftSlots) { go.GetComponent<Image>().enabled = false; }
			foreach (GameObject go in rightSlots) { go.GetComponent<Image>().enabled = false; }
		}
	}
	
	public void OnBtnRestart () {
		// Time.timeScale is global and persists across scene loads, so it is restored here before
		// the reload.
		Time.timeScale = 1;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
	
	public void OnBtnPause() {
		Pause();
	}
	
	public void OnBtnContinue () {
		Pause ();
	}
	
	public void OnBtnMenu () {
		Time.timeScale = 1;
		SceneManager.LoadScene(menuSceneName);
	}
	
	public void OnBtnTutorialOk () {
		tutorialGui.SetActive (false);
		gameGui.SetActive (true);
		leftPanel.SetActive (true);
		rightPanel.SetActive (true);
	}
	
	/// <summary>
	/// A timeScale of 0 also freezes the level timer and the ad cooldown, because both use scaled
	/// deltaTime.
	/// </summary>
	private void Pause () {
		pause = !pause;
		pauseGui.SetActive (pause);
		if (pause) {
			Time.timeScale = 0;
		}
		else {
			Time.timeScale = 1;
		}
	}
}
