// The scenes that Unity would load: each builder creates the objects, components, tags and inspector
// values of its scene. The art is blank placeholders, known by name.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Each name is a scene that Engine.Start or a SceneManager.LoadScene call can reach. It must
	/// match the strings the builders store as inspector values, such as playLevel "shop" or the
	/// four level scene names.
	/// </summary>
	public static void Register() {
		Engine.Register("boot", Boot);
		Engine.Register("load", () => Obj("load").AddComponent<load>());
		Engine.Register("menu", Menu);
		Engine.Register("shop", Shop);
		Engine.Register("levels", LevelSelect);
		Engine.Register("exit", () => Obj("QuitAds").AddComponent<AdsRunAtStart>().loc = Location.Quit);
		Engine.Register("quit", () => Obj("exit").AddComponent<exit>());
		for (int i = 0; i < 4; i++) {
			// A for loop shares one i across iterations, so without this copy every lambda would
			// see 4 when it runs; with it game1 builds Game(0) and game4 builds Game(3).
			int sceneNum = i;
			Engine.Register("game" + (i + 1), () => Game(sceneNum));
		}
		Engine.Register("inventory", InventoryScene);
	}

	/// <summary>
	/// The GameObject constructor first adds each object to the scene roots, and only then is it
	/// moved under parent. Builders run while Engine.loading is set, so SetActive sends nothing
	/// here; Load activates the active trees after the builder returns.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged") {
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null)
			go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, string text, GameObject parent, bool active = true) {
		Text label = Obj(name, parent, active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static GameObject Button(string name, GameObject parent, Action onClick) {
		GameObject go = Obj(name, parent);
		go.AddComponent<Button>().onClick = onClick;
		return go;
	}

	/// <summary>
	/// A button for each handler, named after the handler of target that it calls.
	/// </summary>
	static GameObject[] Buttons(GameObject parent, object target, params string[] handlers) {
		// Each handler must name a parameterless void instance method on target's type, or
		// CreateDelegate throws and the builder stops there; a handler renamed in a controller
		// must be renamed here too.
		return Array.ConvertAll(handlers, h => Button(h, parent, (Action)Delegate.CreateDelegate(typeof(Action), target, h)));
	}

	static Sprite[] Sprites(string kind) {
		return new[] { new Sprite(kind + "0"), new Sprite(kind + "1"), new Sprite(kind + "2") };
	}

	static void Boot() {
		AdsManager ads = Obj("AdsManager").AddComponent<AdsManager>();
		ads.market = Market.GooglePlay;
		ads.bundleVersion = "1.0";
		ads.adcolonyAppId_GP = "app-gp";
		ads.adcolonyZone_GP = "zone-gp";
		ads.adcolonyZoneV4VC_GP = "zone-gp-reward";
		ads.adcolonyAppId_Amazon = "app-amazon";
		ads.adcolonyZone_Amazon = "zone-amazon";
		ads.adcolonyZoneV4VC_Amazon = "zone-amazon-reward";
		ads.unityadsGameId = "100001";
		ads.unityadsZoneV4VC = "rewardedVideo";
		ads.adsInMainMenu = ads.adsInGarage = ads.adsInPreview = ads.adsAtPause = ads.adsAtMissionEnd = ads.adsAtQuit = true;
		ads.delayBetweenAds = 3;
		ads.autoLoadNextScene = true;
		ads.levelName = "load";
		Obj("Social2").AddComponent<Social2>();
	}

	static void Menu() {
		GameObject ui = Obj("MainMenu");
		MainMenuController menu = ui.AddComponent<MainMenuController>();
		menu.playLevel = "shop";
		menu.exitLevel = "exit";
		menu.bundleIdentifier = "com.example.cups";
		menu.vkLink = "https://vk.com/example";
		menu.fbLink = "https://www.facebook.com/example";
		ui.AddComponent<AdsRunAtStart>().loc = Location.MainMenu;
		menu.langGO = Button("OnBtnLang", ui, menu.OnBtnLang);
		Label("Text", "", menu.langGO);
		Buttons(ui, menu, "OnBtnPlay", "OnBtnMore", "OnBtnRate", "OnBtnExit", "OnBtnVk", "OnBtnFb", "OnBtnLeaderboard");
	}

	/// <summary>
	/// A page of the shop: the page, the slot (with its lock), the selected label, the select and buy
	/// buttons and the price label, in that order.
	/// </summary>
	static GameObject[] Page(GameObject shop, string kind, object controller, bool active) {
		GameObject page = Obj(kind + "s", shop, active);
		GameObject slot = Obj(kind + "Slot", page);
		slot.AddComponent<Image>();
		Obj("Lock", slot);
		// Of the four buttons only select (b[0]) and buy (b[1]) are returned; next and prev are
		// wired to the controller but reachable only by their names, e.g. OnBtnNextCup.
		GameObject[] b = Buttons(page, controller, "OnBtnSelect" + kind, "OnBtnBuy" + kind, "OnBtnNext" + kind, "OnBtnPrev" + kind);
		return new[] { page, slot, Label(kind + "Selected", "Selected", page).gameObject, b[0], b[1], Label(kind + "Price", "", page).gameObject };
	}

	static void Shop() {
		GameObject shop = Obj("Shop");
		PlayerMoney money = shop.AddComponent<PlayerMoney>();
		money.moneyTxt = Label("Money", "", shop);
		SelectCupController cups = shop.AddComponent<SelectCupController>();
		SelectTableController tables = shop.AddComponent<SelectTableController>();
		shop.AddComponent<AdsRunAtStart>().loc = Location.Garage;

		GameObject[] c = Page(shop, "Cup", cups, true);
		cups.selectCupGui = c[0];
		// The page's CupSlot sits in the middle between PrevDecal and NextDecal; only that middle
		// slot has an Image and a Lock child.
		cups.decalSlot = new[] { Obj("PrevDecal", c[0]), c[1], Obj("NextDecal", c[0]) };
		cups.selectedLbl = c[2];
		cups.selectBtn = c[3];
		cups.buyBtn = c[4];
		cups.priceLbl = c[5];
		cups.decals = Sprites("decal");
		cups.price = new[] { 0, 1, 2 };

		// The table page starts inactive and its root goes to the cup controller as
		// selectTableGui, so the cup controller holds both pages while the table controller gets
		// only the table page's parts.
		GameObject[] t = Page(shop, "Table", tables, false);
		cups.selectTableGui = t[0];
		tables.tableSlot = t[1];
		tables.selectedLbl = t[2];
		tables.selectBtn = t[3];
		tables.buyBtn = t[4];
		tables.priceLbl = t[5];
		tables.tables = Sprites("table");
		tables.price = new[] { 0, 1, 2 };

		cups.nextSceneName = "levels";
		cups.prevSceneName = "menu";
		Buttons(shop, cups, "OnBtnSelectCups", "OnBtnSelectTables", "OnBtnSelectBackgrounds", "OnBtnPlay", "OnBtnBack");
	}

	static void LevelSelect() {
		GameObject ui = Obj("Levels");
		ui.AddComponent<Score>();
		SelectLevelController select = ui.AddComponent<SelectLevelController>();
		ui.AddComponent<AdsRunAtStart>().loc = Location.Preview;
		select.sceneName = new[] { "game1", "game2", "game3", "game4" };
		select.backSceneName = "shop";
		select.records = new Text[4];
		select.locker = new Image[4];
		for (int i = 0; i < 4; i++) {
			// num copies the loop value so each button keeps its own: Level1 calls SelectLevel(1)
			// and Level4 SelectLevel(4), while locker and records are filled at the 0-based i.
			int num = i + 1;
			GameObject level = Button("Level" + num, ui, () => select.SelectLevel(num));
			select.locker[i] = Obj("Lock", level).AddComponent<Image>();
			select.locker[i].sprite = new Sprite("lock");
			select.records[i] = Label("Record", "", level);
		}
		Buttons(ui, select, "OnBtnBack");
	}

	static void Game(int sceneNum) {
		GameObject main = Obj("Main", tag: "MAIN");
		GameController game = main.AddComponent<GameController>();
		main.AddComponent<Score>();
		main.AddComponent<PlayerMoney>();
		game.sceneNum = sceneNum;
		game.timerTxt = Label("Timer", "0.00", main);
		game.counterTxt = Label("Counter", "", main);
		game.table = Obj("Table", main);
		game.table.AddComponent<Image>();
		game.decals = Sprites("decal");
		game.tables = Sprites("table");

		game.tutorialGui = Obj("tutorialGui", main);
		Buttons(game.tutorialGui, game, "OnBtnTutorialOk");
		// Of the four panels only tutorialGui starts active; gameGui, pauseGui and winGui get no
		// Update or OnGUI until something activates them.
		game.gameGui = Obj("gameGui", main, false);
		GameObject startStop = Button("StartStopTimer", game.gameGui, game.StartStopTimer);
		game.startStopBtn = startStop.GetComponent<Button>();
		Label("Text", "Start", startStop);
		Buttons(game.gameGui, game, "OnBtnPause");
		game.pauseGui = Obj("pauseGui", main, false);
		Buttons(game.pauseGui, game, "OnBtnContinue", "OnBtnRestart", "OnBtnMenu");
		// As pauseGui starts inactive, this component gets no Awake, OnEnable or Start until the
		// pause panel is first set active.
		game.pauseGui.AddComponent<AdsRunAtStart>().loc = Location.Pause;
		game.winGui = Obj("winGui", main, false);
		game.winGuiTime = Label("WinTime", "", game.winGui);
		game.newHighscoreLbl = Label("newHighscoreLbl", "New record!", game.winGui, false).gameObject;
		Buttons(game.winGui, game, "OnBtnMenu", "OnBtnRestart");

		// Only Level1 (green) starts active; Level2 (blue) is inactive, so its tagged slots and
		// outlines are left out of tag lookups until it is activated.
		game.levels = new[] { Level(main, "Level1", CupColor.green, true), Level(main, "Level2", CupColor.blue, false) };
	}

	/// <summary>
	/// Cover panels, a left and a right stack of three cups, and six outlines in a 3-2-1 pyramid,
	/// all in one colour.
	/// </summary>
	static GameObject Level(GameObject main, string name, CupColor color, bool active) {
		GameObject go = Obj(name, main, active);
		Level level = go.AddComponent<Level>();
		level.leftPanel = Obj("LeftPanel", go);
		level.rightPanel = Obj("RightPanel", go);
		level.leftSlots = Stack(go, "L", color);
		level.rightSlots = Stack(go, "R", color);
		Outline[] o = new Outline[6];
		for (int i = 0; i < 6; i++) {
			GameObject outline = Obj("O" + (i + 1), go, tag: "Outline");
			outline.AddComponent<Image>();
			o[i] = outline.AddComponent<Outline>();
			o[i].outlineColor = color;
		}
		// O1 to O3 form the bottom row, O4 stands on O1 and O2, O5 on O2 and O3, and O6 on O4 and
		// O5. O2 thus gets leftUpperCup O4 from the first call and rightUpperCup O5 from the
		// second, while O1 has only a right upper neighbour and O3 only a left one.
		Stand(o[3], o[0], o[1]);
		Stand(o[4], o[1], o[2]);
		Stand(o[5], o[3], o[4]);
		return go;
	}

	static void Stand(Outline upper, Outline left, Outline right) {
		upper.leftBottomCup = left.gameObject;
		upper.rightBottomCup = right.gameObject;
		left.rightUpperCup = upper.gameObject;
		right.leftUpperCup = upper.gameObject;
	}

	/// <summary>
	/// Slots are numbered from the bottom: L2's bottomSlot is L1. Each slot holds one cup with a
	/// child Decal image. A cup's upCup is the slot above it, not that slot's cup, and the top
	/// cup's upCup stays unset.
	/// </summary>
	static GameObject[] Stack(GameObject level, string side, CupColor color) {
		GameObject[] slots = new GameObject[3];
		Cup below = null;
		for (int i = 0; i < 3; i++) {
			GameObject s = slots[i] = Obj(side + (i + 1), level, tag: "Slot");
			s.AddComponent<Image>();
			Slot slot = s.AddComponent<Slot>();
			slot.slotColor = color;
			GameObject cup = Obj("Cup" + side + (i + 1), s);
			Cup c = cup.AddComponent<Cup>();
			c.cupColor = color;
			cup.AddComponent<CanvasGroup>();
			cup.AddComponent<Image>().sprite = new Sprite(color + " cup");
			Obj("Decal", cup, tag: "Decal").AddComponent<Image>();
			if (i > 0) {
				slot.bottomSlot = slots[i - 1];
				slots[i - 1].GetComponent<Slot>().upperSlot = s;
				below.upCup = s;
			}
			below = c;
		}
		return slots;
	}

	static Inventory.ItemStack Stack(string name = "", int num = 0, bool armour = false) {
		return new Inventory.ItemStack { name = name, num = num, bronaa = armour, item = num > 0 ? new Texture2D(name) : null };
	}

	static Inventory.ItemStack[] Stacks(int count) {
		Inventory.ItemStack[] stacks = new Inventory.ItemStack[count];
		for (int i = 0; i < count; i++)
			stacks[i] = Stack();
		return stacks;
	}

	/// <summary>
	/// An object to pick up: tag "Item", a Collider and item, whose items is the prefab to drop.
	/// </summary>
	static GameObject Pickup(string name, GameObject prefab, float z) {
		GameObject go = Obj(name, tag: "Item");
		go.transform.position = new Vector3(0, 0, z);
		go.AddComponent<Collider>();
		item it = go.AddComponent<item>();
		it.nams = name;
		it.image = new Texture2D(name);
		it.items = prefab ?? go;
		return go;
	}

	static void InventoryScene() {
		GameObject root = Obj("World");
		GameObject player = Obj("Player", root);
		Inventory inventory = player.AddComponent<Inventory>();
		Obj("Helmet", root, false);
		inventory.cameraTwo = Obj("CameraTwo", root, false);
		// Player's Axe and Stone children come first in depth-first order, so a Find for Stone or
		// Axe returns the one under Player, never a pickup.
		Obj("Axe", player);
		Obj("Stone", player);

		// The three prefabs are built like pickups at z 0 and then taken off the scene roots, so
		// Find, tag lookups and raycasts never see them; given no prefab, each one's items refers
		// to itself.
		GameObject stone = Engine.Prefab(Pickup("Stone", null, 0));
		GameObject stick = Engine.Prefab(Pickup("Stick", null, 0));
		GameObject axe = Engine.Prefab(Pickup("Axe", null, 0));
		Pickup("Stone", stone, 3);
		Pickup("Stick", stick, 6);
		Pickup("Stone", stone, 9);
		Pickup("Stone", stone, 15);

		// invs gets twelve stacks, panel five and brona four, and there are nine stacks k12 to
		// k92, as many as the recipe's k1 to k9; invs[0] holds one Helmet with bronaa set.
		inventory.invs = Stacks(12);
		inventory.invs[0] = Stack("Helmet", 1, true);
		inventory.panel = Stacks(5);
		inventory.brona = Stacks(4);
		inventory.k12 = Stack();
		inventory.k22 = Stack();
		inventory.k32 = Stack();
		inventory.k42 = Stack();
		inventory.k52 = Stack();
		inventory.k62 = Stack();
		inventory.k72 = Stack();
		inventory.k82 = Stack();
		inventory.k92 = Stack();
		inventory.SelectedItem = Stack();
		inventory.select = new Texture2D("select");
		// Stone above Stick in the first column of the grid makes an axe.
		inventory.recep = new[] {
			new Inventory.rec {
				name = "Axe", createdItem = new Texture2D("Axe"), items = axe, k1 = Stack("Stone"), k2 = Stack("Stick"), k3 = Stack(), k4 = Stack(),
				k5 = Stack(), k6 = Stack(), k7 = Stack(), k8 = Stack(), k9 = Stack()
			}
		};
	}
}
