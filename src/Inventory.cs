/*
 * Runs a player inventory made of a bag (invs), a hotbar (panel), four armour slots (brona), a
 * three-by-three craft grid kept in nine stacks, and one held stack, SelectedItem, that carries
 * items between slots on mouse clicks. Update reads keys: E puts an Item-tagged object ahead into
 * the bag, G spawns one unit from the first non-empty hotbar slot, Q opens and closes the panels,
 * and 1 to 5 pick a hotbar slot and show its child model. OnGUI draws every panel and does the
 * swaps, merges and crafting. Update also resets emptied slots and re-shows equipped armour models
 * every frame, so OnGUI's hiding lasts only for names no longer equipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour {
	/// <summary>
	/// Frame texture drawn over the chosen hotbar cell, at the place given by selectPan.
	/// </summary>
	public Texture2D select;
	/// <summary>
	/// One slot's contents. name is the key by which stacks merge, recipes match and models are
	/// found; item is the icon drawn on buttons; num is the count; items is the prefab spawned on a
	/// drop; bronaa marks a stack that may go into an armour slot. An empty slot has num 0, an
	/// empty name and null references.
	/// </summary>
	[System.Serializable]
	public class ItemStack{
		public string name;
		public Texture2D item;
		public int num;
		public GameObject items;
		public bool bronaa;
	}
	/// <summary>
	/// A recipe. k1 to k9 give the name needed in each craft cell, k1 for k12 through k9 for k92,
	/// and only their name fields are read. name, createdItem and items become the crafted stack.
	/// </summary>
	[System.Serializable]
	public class rec{
		public string name;
		public Texture2D createdItem;
		public GameObject items;
		public ItemStack k1;
		public ItemStack k2;
		public ItemStack k3;
		public ItemStack k4;
		public ItemStack k5;
		public ItemStack k6;
		public ItemStack k7;
		public ItemStack k8;
		public ItemStack k9;
	}
	/// <summary>
	/// Kept in step with enab every frame, not only at the Q press.
	/// </summary>
	public GameObject cameraTwo;
	/// <summary>
	/// Bag slots. Only indices 0 to 24 are drawn, but pickups and craft overflow search the whole
	/// array.
	/// </summary>
	public ItemStack[] invs;
	/// <summary>
	/// Hotbar slots. Keys 1 to 5 read indices 0 to 4, so at least five entries are needed.
	/// </summary>
	public ItemStack[] panel;
	public rec[] recep;
	/// <summary>
	/// Armour slots. Indices 0 to 3 are read directly, so at least four entries are needed.
	/// </summary>
	public ItemStack[] brona;
	/// <summary>
	/// Craft cells, laid out by column on screen: k12, k22 and k32 form the first column from top
	/// to bottom, k42 to k62 the second and k72 to k92 the third.
	/// </summary>
	public ItemStack k12;
	public ItemStack k22;
	public ItemStack k32;
	public ItemStack k42;
	public ItemStack k52;
	public ItemStack k62;
	public ItemStack k72;
	public ItemStack k82;
	public ItemStack k92;
	/// <summary>
	/// The stack held by the mouse. A click on a slot either drops it there, by merging or
	/// swapping, or, when num is 0, lifts the slot into it.
	/// </summary>
	public ItemStack SelectedItem;
	/// <summary>
	/// Chosen hotbar cell, counted from 1. While it is 0 the frame is drawn one cell left of the
	/// first slot.
	/// </summary>
	public int selectPan;
	/// <summary>
	/// Whether the panels are open; Q toggles it. While it is false, hotbar clicks do nothing and
	/// the bag, craft and armour panels are not drawn.
	/// </summary>
	public bool enab;
	bool ka12;
	bool ka22;
	bool ka32;
	bool ka42;
	bool ka52;
	bool ka62;
	bool ka72;
	bool ka82;
	bool ka92;
	/// <summary>
	/// Toggled by the Craft button. The craft panel shows only while this and enab are both true;
	/// bron works the same way for the armour panel.
	/// </summary>
	public bool craft;
	public bool bron;
	bool createss;
	// Use this for initialization
	void Start () {
		// All children start hidden. The number keys later show only the one whose name matches
		// the chosen hotbar slot.
		foreach (Transform child in transform) {
			child.gameObject.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
		// Every frame, each sibling whose name matches any armour slot is switched on. This undoes
		// OnGUI's deactivations for names still equipped, and it shows a newly equipped piece's
		// model on the next frame.
		foreach (Transform child in transform.parent){
			if (child.name == brona[0].name || child.name == brona[1].name || child.name == brona[2].name || child.name == brona[3].name){
				child.gameObject.SetActive(true);
			}
		}
		cameraTwo.SetActive(enab);
		// A bag slot whose count is at or below zero becomes empty. Later code can then treat num
		// == 0 as an empty slot.
		for (int s = 0; s < invs.Length;s++) {
			if (invs[s].num <= 0) {
				invs[s].num = 0;
				invs[s].name = "";
				invs[s].item = null;
				invs[s].items = null;
			}
		}
		// The hotbar gets the same reset, which matters because the G key drains its counts to
		// zero.
		for (int s = 0; s < panel.Length;s++) {
			if (panel[s].num <= 0) {
				panel[s].num = 0;
				panel[s].name = "";
				panel[s].items = null;
				panel[s].item = null;
			}
		}
		if (Input.GetKeyDown(KeyCode.G)) {
			// The drop comes from the first hotbar slot that has a count, in array order, not from
			// the slot chosen by selectPan.
			for (int r = 0; r < panel.Length; r++) {
				if (panel [r].num > 0) {
					panel [r].num--;
					// The spawn point is 2 units along world z from this object, whichever way the
					// object faces.
					Vector3 pos = new Vector3 (transform.position.x, transform.position.y, transform.position.z + 2);
					Instantiate (panel [r].items, pos, Quaternion.identity);
					// Returning ends Update for this frame, so E, Q and the number keys are not
					// read in the same frame as a drop.
					return;
				}
			}
		}
		if (Input.GetKeyDown (KeyCode.E)) {
			RaycastHit hit = new RaycastHit();
			// Only colliders tagged Item within 10 units straight ahead can be picked up.
			if (Physics.Raycast (transform.position,transform.forward,out hit,10) && hit.collider.tag == "Item") {
				
				// Takes the first bag slot, in index order, that has the same name or is empty. An
				// empty slot before a matching one wins. For example, with invs[0] empty and
				// invs[3] holding that name, the pickup goes to invs[0]. If no slot qualifies,
				// nothing happens and the object stays in the world.
				for (int r = 0; r < invs.Length;r++) {
					if (invs[r].name == hit.collider.gameObject.GetComponent<item>().nams || invs[r].name == "") {
						invs [r].name = hit.collider.gameObject.GetComponent<item> ().nams;
						invs [r].num++;
						invs [r].item = hit.collider.gameObject.GetComponent<item> ().image;
						invs [r].items = hit.collider.gameObject.GetComponent<item> ().items;
						// The world object is destroyed only after a slot has taken it, and Update
						// then ends for the frame.
						Destroy (hit.collider.gameObject);
						return;
					}
				}
			}
		}
		if (Input.GetKeyDown(KeyCode.Q)) {
			enab = !enab;
		}
		// Keys 1 to 5 set selectPan and show only the child whose name matches that hotbar slot.
		// This check runs only at the key press: if the slot's contents change later, the shown
		// child stays the same until the next press.
		if (Input.GetKeyDown ("1")) {
			selectPan = 1;
			foreach (Transform child in transform) {
				if (child.name == panel [0].name) {
					child.gameObject.SetActive (true);
				} else {
					child.gameObject.SetActive (false);
				}
			}
		}else if (Input.GetKeyDown ("2")) {
			selectPan = 2;
			foreach (Transform child in transform) {
				if (child.name == panel [1].name) {
					child.gameObject.SetActive (true);
				} else {
					child.gameObject.SetActive (false);
				}
			}
		}else if (Input.GetKeyDown ("3")) {
			selectPan = 3;
			foreach (Transform child in transform) {
				if (child.name == panel [2].name) {
					child.gameObject.SetActive (true);
				} else {
					child.gameObject.SetActive (false);
				}
			}
		}else if (Input.GetKeyDown ("4")) {
			selectPan = 4;
			foreach (Transform child in transform) {
				if (child.name == panel [3].name) {
					child.gameObject.SetActive (true);
				} else {
					child.gameObject.SetActive (false);
				}
			}
		}else if (Input.GetKeyDown ("5")) {
			selectPan = 5;
			foreach (Transform child in transform) {
				if (child.name == panel [4].name) {
					child.gameObject.SetActive (true);
				} else {
					child.gameObject.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Draw order sets stacking: panels come first, then the held icon and craft counts, then the
	/// hotbar frame, so later draws lie on top. The craft overflow step can return early, which
	/// skips everything after it in that call.
	/// </summary>
	void OnGUI(){
		if (enab == true) {
			// The toggle buttons sit at the top centre. At width 1000 and height 900, Craft is at
			// x 450 and measures 40 by 20, and the armour button follows at x 490. All sizes use
			// integer division of the screen size.
			if (GUI.Button(new Rect ((Screen.width-100)/2, 0, Screen.width / 25, Screen.height / 45),"Craft")) {
				craft = !craft;
			}
			if (GUI.Button(new Rect ((Screen.width-100)/2 + Screen.width / 25, 0, Screen.width / 25, Screen.height / 45),"Броня")) {
				bron = !bron;
			}
		}
		if (bron == true) {
			if (enab == true) {
				// At width 1000 the armour box starts at x 760 and each slot button sits at x 800.
				// Slot i lies W/25*(i+1) below H/4, with the step taken from the screen width, so
				// at 1000 by 800 the slots are at y 240, 280, 320 and 360.
				GUI.Box (new Rect (Screen.width / 4 + Screen.width / 2 + Screen.width / 100, Screen.height / 4, Screen.width / 5, Screen.height / 2), "Броня");
				if (GUI.Button (new Rect (Screen.width / 4 + Screen.width / 2 + Screen.width / 100 + Screen.width/25, Screen.height / 4 + Screen.width/25, Screen.width / 25, Screen.width / 25),brona[0].item)) {
					// Only items flagged bronaa can be put into an armour slot; anything else
					// stays held. The held stack swaps with what the slot had.
					if (SelectedItem.num > 0) {
						if (SelectedItem.bronaa == true) {
							ItemStack old = Copy (brona [0]);
							// The old piece's model is hidden now. The new piece's model is
							// switched on by Update on the next frame.
							Hide (old.name);
							brona [0].item = SelectedItem.item;
							brona [0].items = SelectedItem.items;
							brona [0].num = SelectedItem.num;
							brona [0].name = SelectedItem.name;
							brona [0].bronaa = SelectedItem.bronaa;
							SelectedItem = old;
						}
					}else if (SelectedItem.num == 0) {
						foreach (Transform child in transform.parent){
							if (child.name == brona[0].name || child.name == brona[1].name || child.name == brona[2].name || child.name == brona[3].name){
								child.gameObject.SetActive(false);
							}
						}
						SelectedItem.num = brona [0].num;
						SelectedItem.item = brona [0].item;
						SelectedItem.items = brona [0].items;
						SelectedItem.name = brona [0].name;
						SelectedItem.bronaa = brona [0].bronaa;
						brona [0].bronaa = false;
						brona [0].item = null;
						brona [0].items = null;
						brona [0].name = "";
						brona [0].num = 0;
					}

				}
				// The second, third and fourth slots follow the first slot's rules; only the index
				// and the y position change.
				if (GUI.Button (new Rect (Screen.width / 4 + Screen.width / 2 + Screen.width / 100 + Screen.width/25, Screen.height / 4 + Screen.width/25+Screen.width/25, Screen.width / 25, Screen.width / 25),brona[1].item)) {
					if (SelectedItem.num > 0) {
						if (SelectedItem.bronaa == true) {
							ItemStack old = Copy (brona [1]);
							Hide (old.name);
							brona [1].item = SelectedItem.item;
							brona [1].items = SelectedItem.items;
							brona [1].num = SelectedItem.num;
							brona [1].name = SelectedItem.name;
							brona [1].bronaa = SelectedItem.bronaa;
							SelectedItem = old;
						}
					}else if (SelectedItem.num == 0) {
						foreach (Transform child in transform.parent){
							if (child.name == brona[0].name || child.name == brona[1].name || child.name == brona[2].name || child.name == brona[3].name){
								child.gameObject.SetActive(false);
							}
						}
						SelectedItem.num = brona [1].num;
						SelectedItem.item = brona [1].item;
						SelectedItem.items = brona [1].items;
						SelectedItem.name = brona [1].name;
						SelectedItem.bronaa = brona [1].bronaa;
						brona [1].bronaa = false;
						brona [1].item = null;
						brona [1].items = null;
						brona [1].name = "";
						brona [1].num = 0;
					}
				}
				if (GUI.Button (new Rect (Screen.width / 4 + Screen.width / 2 + Screen.width / 100 + Screen.width/25, Screen.height / 4 + Screen.width/25+Screen.width/25*2, Screen.width / 25, Screen.width / 25),brona[2].item)) {
					if (SelectedItem.num > 0) {
						if (SelectedItem.bronaa == true) {
							ItemStack old = Copy (brona [2]);
							Hide (old.name);
							brona [2].item = SelectedItem.item;
							brona [2].items = SelectedItem.items;
							brona [2].num = SelectedItem.num;
							brona [2].name = SelectedItem.name;
							brona [2].bronaa = SelectedItem.bronaa;
							SelectedItem = old;
						}
					}else if (SelectedItem.num == 0) {
						foreach (Transform child in transform.parent){
							if (child.name == brona[0].name || child.name == brona[1].name || child.name == brona[2].name || child.name == brona[3].name){
								child.gameObject.SetActive(false);
							}
						}
						SelectedItem.num = brona [2].num;
						SelectedItem.item = brona [2].item;
						SelectedItem.items = brona [2].items;
						SelectedItem.name = brona [2].name;
						SelectedItem.bronaa = brona [2].bronaa;
						brona [2].bronaa = false;
						brona [2].item = null;
						brona [2].items = null;
						brona [2].name = "";
						brona [2].num = 0;
					}
				}
				if (GUI.Button (new Rect (Screen.width / 4 + Screen.width / 2 + Screen.width / 100 + Screen.width/25, Screen.height / 4 + Screen.width/25+Screen.width/25*3, Screen.width / 25, Screen.width / 25),brona[3].item)) {
					if (SelectedItem.num > 0) {
						if (SelectedItem.bronaa == true) {
							ItemStack old = Copy (brona [3]);
							Hide (old.name);
							brona [3].item = SelectedItem.item;
							brona [3].items = SelectedItem.items;
							brona [3].num = SelectedItem.num;
							brona [3].name = SelectedItem.name;
							brona [3].bronaa = SelectedItem.bronaa;
							SelectedItem = old;
						}
					}else if (SelectedItem.num == 0) {
						foreach (Transform child in transform.parent){
							if (child.name == brona[0].name || child.name == brona[1].name || child.name == brona[2].name || child.name == brona[3].name){
								child.gameObject.SetActive(false);
							}
						}
						SelectedItem.num = brona [3].num;
						SelectedItem.item = brona [3].item;
						SelectedItem.items = brona [3].items;
						SelectedItem.name = brona [3].name;
						SelectedItem.bronaa = brona [3].bronaa;
						brona [3].bronaa = false;
						brona [3].item = null;
						brona [3].items = null;
						brona [3].name = "";
						brona [3].num = 0;
					}
				}
			}
		}
		if (craft == true) {
			if (enab == true) {
				// At width 1000 and height 800 the craft box starts at x (250 + 160) / 8 = 51. The
				// 40-pixel cells sit at x 91, 131 and 171 and at y 240, 280 and 320, and the
				// result cell is at x 211, y 280.
				GUI.Box (new Rect ((Screen.width/4 + Screen.height/5)/8, Screen.height / 4, Screen.width / 5, Screen.height / 2), "Craft");
				// Keeps each craft cell at a count of 1. The first cell found above 1 moves its
				// extra into the first bag slot with num 0, and OnGUI returns. For example,
				// dropping a held stack of 5 onto k12 leaves 5 there until the next call, which
				// sends 4 to the bag. One cell is handled per call. With no empty bag slot, the
				// count stays.
				if (k12.num > 1) {
					for (int c = 0; c < invs.Length; c++) {
						if (invs [c].num == 0) {
							invs [c].num = k12.num - 1;
							invs [c].item = k12.item;
							invs [c].name = k12.name;
							invs [c].items = k12.items;
							k12.num = 1;
							return;
						}
					}
				}
				// The other eight cells get the same check, in order from k22 to k92.
				if (k22.num > 1) {
					for (int c = 0; c < invs.Length; c++) {
						if (invs [c].num == 0) {
							invs [c].num = k22.num - 1;
							invs [c].item = k22.item;
							invs [c].name = k22.name;
							invs [c].items = k22.items;
							k22.num = 1;
							return;
						}
					}
				}
				if (k32.num > 1) {
					for (int c = 0; c < invs.Length; c++) {
						if (invs [c].num == 0) {
							invs [c].num = k32.num - 1;
							invs [c].item = k32.item;
							invs [c].name = k32.name;
							invs [c].items = k32.items;
							k32.num = 1;
							return;
						}
					}
				}
				if (k42.num > 1) {
					for (int c = 0; c < invs.Length; c++) {
						if (invs [c].num == 0) {
							invs [c].num = k42.num - 1;
							invs [c].item = k42.item;
							invs [c].name = k42.name;
							invs [c].items = k42.items;
							k42.num = 1;
							return;
						}
					}
				}
				if (k52.num > 1) {
					for (int c = 0; c < invs.Length; c++) {
						if (invs [c].num == 0) {
							invs [c].num = k52.num - 1;
							invs [c].item = k52.item;
							invs [c].name = k52.name;
							invs [c].items = k52.items;
							k52.num = 1;
							return;
						}
					}
				}
				if (k62.num > 1) {
					for (int c = 0; c < invs.Length; c++) {
						if (invs [c].num == 0) {
							invs [c].num = k62.num - 1;
							invs [c].item = k62.item;
							invs [c].name = k62.name;
							invs [c].items = k62.items;
							k62.num = 1;
							return;
						}
					}
				}
				if (k72.num > 1) {
					for (int c = 0; c < invs.Length; c++) {
						if (invs [c].num == 0) {
							invs [c].num = k72.num - 1;
							invs [c].item = k72.item;
							invs [c].name = k72.name;
							invs [c].items = k72.items;
							k72.num = 1;
							return;
						}
					}
				}
				if (k82.num > 1) {
					for (int c = 0; c < invs.Length; c++) {
						if (invs [c].num == 0) {
							invs [c].num = k82.num - 1;
							invs [c].item = k82.item;
							invs [c].name = k82.name;
							invs [c].items = k82.items;
							k82.num = 1;
							return;
						}
					}
				}
				if (k92.num > 1) {
					for (int c = 0; c < invs.Length; c++) {
						if (invs [c].num == 0) {
							invs [c].num = k92.num - 1;
							invs [c].item = k92.item;
							invs [c].name = k92.name;
							invs [c].items = k92.items;
							k92.num = 1;
							return;
						}
					}
				}

				// Putting a stack onto a craft cell with the same name adds to its count; a
				// different name swaps with the cell. With nothing held, a click takes the whole
				// cell into the hand.
				if (GUI.Button (new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25, Screen.height / 4 + Screen.width / 25, Screen.width / 25, Screen.width / 25), k12.item)) {
					if (SelectedItem.num > 0) {
						// Back must run before the count is added. For a different name it zeroes
						// the cell's count, so the cell ends with exactly the held count. For the
						// same name the counts add up and the hand empties. For example, a cell
						// holding 1 and a hand holding 3 of the same name give 4; with another
						// name the cell gets 3 and the hand gets the 1.
						ItemStack old = Back (k12);
						k12.num+=SelectedItem.num;
						k12.name = SelectedItem.name;
						k12.item = SelectedItem.item;
						k12.items = SelectedItem.items;
						k12.bronaa = SelectedItem.bronaa;
						SelectedItem = old;
					}else if (SelectedItem.num == 0) {
						SelectedItem.num = k12.num;
						SelectedItem.name = k12.name;
						SelectedItem.item = k12.item;
						SelectedItem.items = k12.items;
						SelectedItem.bronaa = k12.bronaa;
						k12.items = null;
						k12.num = 0;
						k12.name = "";
						k12.item = null;
					}
				}
				// The remaining cells repeat this. k22 and k32 sit below k12, k42 to k62 one
				// column to the right, and k72 to k92 two columns to the right.
				if (GUI.Button (new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25, Screen.height / 4 + Screen.width / 25+Screen.width/25, Screen.width / 25, Screen.width / 25), k22.item)) {
					if (SelectedItem.num > 0) {
						ItemStack old = Back (k22);
						k22.num+=SelectedItem.num;
						k22.name = SelectedItem.name;
						k22.item = SelectedItem.item;
						k22.items = SelectedItem.items;
						k22.bronaa = SelectedItem.bronaa;
						SelectedItem = old;
					}else if (SelectedItem.num == 0) {
						SelectedItem.num = k22.num;
						SelectedItem.name = k22.name;
						SelectedItem.item = k22.item;
						SelectedItem.items = k22.items;
						SelectedItem.bronaa = k22.bronaa;
						k22.items = null;
						k22.num = 0;
						k22.name = "";
						k22.item = null;
					}
				}
				if (GUI.Button (new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25, Screen.height / 4 + Screen.width / 25+Screen.width/25+Screen.width/25, Screen.width / 25, Screen.width / 25), k32.item)) {
					if (SelectedItem.num > 0) {
						ItemStack old = Back (k32);
						k32.num+=SelectedItem.num;
						k32.name = SelectedItem.name;
						k32.item = SelectedItem.item;
						k32.items = SelectedItem.items;
						k32.bronaa = SelectedItem.bronaa;
						SelectedItem = old;
					}else if (SelectedItem.num == 0) {
						SelectedItem.num = k32.num;
						SelectedItem.name = k32.name;
						SelectedItem.item = k32.item;
						SelectedItem.items = k32.items;
						SelectedItem.bronaa = k32.bronaa;
						k32.items = null;
						k32.num = 0;
						k32.name = "";
						k32.item = null;
					}
				}
				if (GUI.Button (new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25+Screen.width / 25, Screen.height / 4 + Screen.width / 25, Screen.width / 25, Screen.width / 25), k42.item)) {
					if (SelectedItem.num > 0) {
						ItemStack old = Back (k42);
						k42.num+=SelectedItem.num;
						k42.name = SelectedItem.name;
						k42.item = SelectedItem.item;
						k42.items = SelectedItem.items;
						k42.bronaa = SelectedItem.bronaa;
						SelectedItem = old;
					}else if (SelectedItem.num == 0) {
						SelectedItem.num = k42.num;
						SelectedItem.name = k42.name;
						SelectedItem.item = k42.item;
						SelectedItem.items = k42.items;
						SelectedItem.bronaa = k42.bronaa;
						k42.items = null;
						k42.num = 0;
						k42.name = "";
						k42.item = null;
					}
				}
				if (GUI.Button (new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25+Screen.width / 25, Screen.height / 4 + Screen.width / 25+Screen.width/25, Screen.width / 25, Screen.width / 25), k52.item)) {
					if (SelectedItem.num > 0) {
						ItemStack old = Back (k52);
						k52.num+=SelectedItem.num;
						k52.name = SelectedItem.name;
						k52.item = SelectedItem.item;
						k52.items = SelectedItem.items;
						k52.bronaa = SelectedItem.bronaa;
						SelectedItem = old;
					}else if (SelectedItem.num == 0) {
						SelectedItem.num = k52.num;
						SelectedItem.name = k52.name;
						SelectedItem.item = k52.item;
						SelectedItem.items = k52.items;
						SelectedItem.bronaa = k52.bronaa;
						k52.items = null;
						k52.num = 0;
						k52.name = "";
						k52.item = null;
					}
				}
				if (GUI.Button (new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25+Screen.width / 25, Screen.height / 4 + Screen.width / 25+Screen.width/25+Screen.width/25, Screen.width / 25, Screen.width / 25), k62.item)) {
					if (SelectedItem.num > 0) {
						ItemStack old = Back (k62);
						k62.num+=SelectedItem.num;
						k62.name = SelectedItem.name;
						k62.item = SelectedItem.item;
						k62.items = SelectedItem.items;
						k62.bronaa = SelectedItem.bronaa;
						SelectedItem = old;
					}else if (SelectedItem.num == 0) {
						SelectedItem.num = k62.num;
						SelectedItem.name = k62.name;
						SelectedItem.item = k62.item;
						SelectedItem.items = k62.items;
						SelectedItem.bronaa = k62.bronaa;
						k62.items = null;
						k62.num = 0;
						k62.name = "";
						k62.item = null;
					}
				}
				if (GUI.Button (new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25+Screen.width / 25+Screen.width / 25, Screen.height / 4 + Screen.width / 25, Screen.width / 25, Screen.width / 25), k72.item)) {
					if (SelectedItem.num > 0) {
						ItemStack old = Back (k72);
						k72.num+=SelectedItem.num;
						k72.name = SelectedItem.name;
						k72.item = SelectedItem.item;
						k72.items = SelectedItem.items;
						k72.bronaa = SelectedItem.bronaa;
						SelectedItem = old;
					}else if (SelectedItem.num == 0) {
						SelectedItem.num = k72.num;
						SelectedItem.name = k72.name;
						SelectedItem.item = k72.item;
						SelectedItem.items = k72.items;
						SelectedItem.bronaa = k72.bronaa;
						k72.items = null;
						k72.num = 0;
						k72.name = "";
						k72.item = null;
					}
				}
				if (GUI.Button (new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25+Screen.width / 25+Screen.width / 25, Screen.height / 4 + Screen.width / 25+Screen.width/25, Screen.width / 25, Screen.width / 25), k82.item)) {
					if (SelectedItem.num > 0) {
						ItemStack old = Back (k82);
						k82.num+=SelectedItem.num;
						k82.name = SelectedItem.name;
						k82.item = SelectedItem.item;
						k82.items = SelectedItem.items;
						k82.bronaa = SelectedItem.bronaa;
						SelectedItem = old;
					}else if (SelectedItem.num == 0) {
						SelectedItem.num = k82.num;
						SelectedItem.name = k82.name;
						SelectedItem.item = k82.item;
						SelectedItem.items = k82.items;
						SelectedItem.bronaa = k82.bronaa;
						k82.items = null;
						k82.num = 0;
						k82.name = "";
						k82.item = null;
					}
				}
				if (GUI.Button (new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25+Screen.width / 25+Screen.width / 25, Screen.height / 4 + Screen.width / 25+Screen.width/25+Screen.width/25, Screen.width / 25, Screen.width / 25), k92.item)) {
					if (SelectedItem.num > 0) {
						ItemStack old = Back (k92);
						k92.num+=SelectedItem.num;
						k92.name = SelectedItem.name;
						k92.item = SelectedItem.item;
						k92.items = SelectedItem.items;
						k92.bronaa = SelectedItem.bronaa;
						SelectedItem = old;
					}else if (SelectedItem.num == 0) {
						SelectedItem.num = k92.num;
						SelectedItem.name = k92.name;
						SelectedItem.item = k92.item;
						SelectedItem.items = k92.items;
						SelectedItem.bronaa = k92.bronaa;
						k92.items = null;
						k92.num = 0;
						k92.name = "";
						k92.item = null;
					}
				}
				// The result button sits in a fourth column, on the middle row of the grid. It
				// crafts only while the hand is empty.
				if (GUI.Button (new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25+Screen.width / 25 *3, Screen.height / 4 + Screen.width / 25+Screen.width/25, Screen.width / 25, Screen.width / 25), "") && SelectedItem.num == 0) {
					// The loop goes through every recipe even after a match, so later recipes are
					// compared against the grid as the earlier match left it.
					for (int g = 0; g < recep.Length; g++) {
							// Names are compared cell by cell, k1 against k12 through k9 against
							// k92. Counts are not compared.
							if (k12.name == recep[g].k1.name && k22.name == recep[g].k2.name && k32.name == recep[g].k3.name && k42.name == recep[g].k4.name && k52.name == recep[g].k5.name && k62.name == recep[g].k6.name && k72.name == recep[g].k7.name && k82.name == recep[g].k8.name && k92.name == recep[g].k9.name) {
								// The crafted result goes into the empty hand, always with a
								// count of 1. Every cell is then emptied, whatever its count.
								SelectedItem.num = 1;
								SelectedItem.name = recep[g].name;
								SelectedItem.item = recep[g].createdItem;
								SelectedItem.items = recep[g].items;
								SelectedItem.bronaa = false;
								k12.name = "";
								k12.item = null;
								k12.num = 0;
							k12.items = null;
							k22.name = "";
							k22.item = null;
							k22.items = null;
							k22.num = 0;
							k32.name = "";
							k32.item = null;
							k42.items = null;
							k52.items = null;
							k62.items = null;
							k72.items = null;
							k82.items = null;
							k92.items = null;
							k32.num = 0;
							k42.name = "";
							k42.item = null;
							k42.num = 0;
							k52.name = "";
							k52.item = null;
							k52.num = 0;
							k62.name = "";
							k62.item = null;
							k62.num = 0;
							k72.name = "";
							k72.item = null;
							k72.num = 0;
							k82.name = "";
							k82.item = null;
							k82.num = 0;
							k92.name = "";
							k92.item = null;
							k92.num = 0;
							}
					}
				}
				// Each recipe that matches the grid draws its createdItem over the result button,
				// after the button so it lies on top. If several match, the last one in recep ends
				// up on top.
				for (int n = 0; n < recep.Length; n++) {
					if (k12.name == recep [n].k1.name && k22.name == recep [n].k2.name && k32.name == recep [n].k3.name && k42.name == recep [n].k4.name && k52.name == recep [n].k5.name && k62.name == recep [n].k6.name && k72.name == recep [n].k7.name && k82.name == recep [n].k8.name && k92.name == recep [n].k9.name) {
						GUI.DrawTexture (new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25+Screen.width / 25*3, Screen.height / 4 + Screen.width / 25+Screen.width/25, Screen.width / 25, Screen.width / 25), recep [n].createdItem);
					}
				}
			}
		}
		// The hotbar is drawn along the bottom edge even while the panels are closed, because the
		// button is called before enab is checked. At width 1000, slot r sits at x 333 + 40r.
		for (int r = 0; r < panel.Length; r++) {
			if (GUI.Button (new Rect (Screen.width / 3 + r * Screen.width / 25, Screen.height - Screen.width / 25, Screen.width / 25, Screen.width / 25), panel [r].item) && enab == true) {
				if (SelectedItem.num > 0) {
					// A stack with the same name merges and the counts add up. A different name
					// swaps with the slot's contents.
					if (SelectedItem.name == panel[r].name) {
						panel [r].num += SelectedItem.num;
						panel [r].name = SelectedItem.name;
						panel [r].item = SelectedItem.item;
						panel [r].items = SelectedItem.items;
						panel [r].bronaa = SelectedItem.bronaa;
						SelectedItem.num = 0;
						SelectedItem.name = "";
						SelectedItem.item = null;
						SelectedItem.items = null;
						SelectedItem.bronaa = false;
					}else {
						ItemStack old = Copy (panel [r]);
						panel [r].num = SelectedItem.num;
						panel [r].name = SelectedItem.name;
						panel [r].item = SelectedItem.item;
						panel [r].items = SelectedItem.items;
						panel [r].bronaa = SelectedItem.bronaa;
						SelectedItem = old;
					}
				} else if (panel[r].num > 0) {
					SelectedItem.num = panel [r].num;
					SelectedItem.name = panel [r].name;
					SelectedItem.item = panel [r].item;
					SelectedItem.items = panel [r].items;
					SelectedItem.bronaa = panel [r].bronaa;
					panel [r].num = 0;
					panel [r].name = "";
					panel [r].item = null;
					panel [r].items = null;
				}
			}
			// A count label appears only above 1; a single item shows just its icon.
			if (panel [r].num > 1) {
				GUI.Label (new Rect (Screen.width / 3 + r * Screen.width / 25, Screen.height - Screen.width / 25, Screen.width / 25, Screen.width / 25), panel[r].num.ToString());
			}
		}
		if (enab == true) {
			// The bag box covers the middle half of the screen in both directions.
			GUI.Box (new Rect (Screen.width / 4, Screen.height / 4, Screen.width / 2, Screen.height / 2), "");
			int row = 1;
			int column = 0;
			for (int r = 0; r < invs.Length; r++) {
				// Each row holds twelve cells. row starts at 1 and goes up each time column wraps
				// to 0, so r 12 starts row 2 and r 24 starts row 3. For example, r 13 is column 1
				// of row 2.
				column = r % 12;
				if (column == 0 && r > 0) {
					row++;
				}
				if (r>24) {
					break;
				}
				// The bag's x origin is Screen.width/3.8, which is 263 at width 1000. Each cell is
				// Screen.width/25 square, and rows of 12 step down by the same amount as row grows.
				// Slots past index 24 are not drawn.
				if (GUI.Button (new Rect (Screen.width / 3.8f + column * Screen.width / 25, Screen.height /3.8f + row * Screen.width / 25, Screen.width / 25, Screen.width / 25), invs[r].item)) {
					if (SelectedItem.num > 0) {
						// Bag slots carry the bronaa flag across moves, so armour keeps its flag
						// while it sits in the bag. Hotbar slots and craft cells carry it too.
						if (SelectedItem.name == invs[r].name) {
							invs [r].num += SelectedItem.num;
							invs [r].name = SelectedItem.name;
							invs [r].item = SelectedItem.item;
							invs [r].items = SelectedItem.items;
							invs [r].bronaa = SelectedItem.bronaa;
							SelectedItem.num = 0;
							SelectedItem.name = "";
							SelectedItem.item = null;
							SelectedItem.items = null;
							SelectedItem.bronaa = false;
						}else {
							ItemStack old = Copy (invs [r]);
							invs [r].num = SelectedItem.num;
							invs [r].name = SelectedItem.name;
							invs [r].item = SelectedItem.item;
							invs [r].items = SelectedItem.items;
							invs [r].bronaa = SelectedItem.bronaa;
							SelectedItem = old;
						}
					} else if (invs[r].num > 0) {
						SelectedItem.num = invs [r].num;
						SelectedItem.name = invs [r].name;
						SelectedItem.item = invs [r].item;
						SelectedItem.items = invs [r].items;
						SelectedItem.bronaa = invs [r].bronaa;
						invs [r].num = 0;
						invs [r].name = "";
						invs [r].item = null;
						invs [r].items = null;
						invs [r].bronaa = false;
					}
				}
				if (invs [r].num > 1) {
					GUI.Label (new Rect (Screen.width/3.8f + column * Screen.width / 25, Screen.height/3.8f  + row * Screen.width / 25, Screen.width / 25, Screen.width / 25), invs[r].num.ToString());
				}
			}
		}
		// The held icon is 75 pixels square and follows the mouse, offset by 37 to centre it. y is
		// flipped because Input.mousePosition counts from the bottom and GUI counts from the top.
		if (SelectedItem.num > 0) {
			GUI.DrawTexture (new Rect (Input.mousePosition.x - 37, Screen.height - Input.mousePosition.y - 37, 75, 75), SelectedItem.item);
		}
		// Craft cell counts are labelled whatever craft and enab are. A count above 1 stays only
		// when the overflow step found no empty bag slot or did not run.
		if (k12.num > 1) {
			GUI.Label(new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25, Screen.height / 4 + Screen.width / 25, Screen.width / 25, Screen.width / 25), k12.num.ToString());
		}
		if (k22.num > 1) {
			GUI.Label(new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25, Screen.height / 4 + Screen.width / 25+Screen.width/25, Screen.width / 25, Screen.width / 25), k22.num.ToString());
		}
		if (k32.num > 1) {
			GUI.Label(new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25, Screen.height / 4 + Screen.width / 25+Screen.width/25+Screen.width/25, Screen.width / 25, Screen.width / 25), k32.num.ToString());
		}
		if (k42.num > 1) {
			GUI.Label(new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25+Screen.width / 25, Screen.height / 4 + Screen.width / 25, Screen.width / 25, Screen.width / 25), k42.num.ToString());
		}
		if (k52.num > 1) {
			GUI.Label(new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25+Screen.width / 25, Screen.height / 4 + Screen.width / 25+Screen.width/25, Screen.width / 25, Screen.width / 25), k52.num.ToString());
		}
		if (k62.num > 1) {
			GUI.Label(new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25+Screen.width / 25, Screen.height / 4 + Screen.width / 25+Screen.width/25+Screen.width/25, Screen.width / 25, Screen.width / 25), k62.num.ToString());
		}
		if (k72.num > 1) {
			GUI.Label(new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25+Screen.width / 25+Screen.width / 25, Screen.height / 4 + Screen.width / 25, Screen.width / 25, Screen.width / 25), k72.num.ToString());
		}
		if (k82.num > 1) {
			GUI.Label(new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25+Screen.width / 25+Screen.width / 25, Screen.height / 4 + Screen.width / 25+Screen.width/25, Screen.width / 25, Screen.width / 25), k82.num.ToString());
		}
		if (k92.num > 1) {
			GUI.Label(new Rect ((Screen.width/4 + Screen.height/5)/8 + Screen.width / 25+Screen.width / 25+Screen.width / 25, Screen.height / 4 + Screen.width / 25+Screen.width/25+Screen.width/25, Screen.width / 25, Screen.width / 25), k92.num.ToString());
		}
		// The frame is placed from the 1-based selectPan, so selectPan 1 covers hotbar slot 0 at x
		// W/3.
		GUI.DrawTexture (new Rect (Screen.width / 3 + (selectPan - 1) * Screen.width / 25, Screen.height - Screen.width / 25, Screen.width / 25, Screen.width / 25), select);
	}

	// A copy of a stack, so that it can be swapped with the held one.
	ItemStack Copy (ItemStack stack) {
		// Because the copy is a separate object, writing the held values into the slot afterwards
		// does not change the stack handed to SelectedItem.
		return new ItemStack { name = stack.name, item = stack.item, num = stack.num, items = stack.items, bronaa = stack.bronaa };
	}

	// What the hand gets back for a stack put onto a craft cell: nothing for the same item, else the
	// cell's stack, whose count leaves the cell.
	ItemStack Back (ItemStack cell) {
		// For the same name, the returned stack has count 0, null references and bronaa false, so
		// the hand empties while the cell keeps its count for the caller to add to.
		if (cell.name == SelectedItem.name) {
			return new ItemStack { name = "" };
		}
		ItemStack old = Copy (cell);
		// For a different name, zeroing the cell's count here means the caller's += leaves exactly
		// the held count.
		cell.num = 0;
		return old;
	}

	// Hides the model of a piece of armour that leaves its slot.
	void Hide (string model) {
		// Matches by name among siblings of this object, the same set Update re-shows, so a name
		// still held in another armour slot reappears next frame.
		foreach (Transform child in transform.parent){
			if (child.name == model){
				child.gameObject.SetActive(false);
			}
		}
	}
}
