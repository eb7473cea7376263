/*
 * Drives the Player's Inventory with keys and GUI clicks at fixed screen points. After each step
 * it checks the bag (invs), hotbar (panel), hand (SelectedItem), craft cells and armour slots
 * (brona). A click on a slot puts down, picks up, swaps or merges with the stack in the hand. Open
 * loads the inventory scene and caches the component, so every test calls it first.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class InventoryTests : Play {
	/// <summary>
	/// Screen points of the craft result cell and of the craft and armour toggles.
	/// </summary>
	const string Result = "gui 226 250", Craft = "gui 470 6", Armour = "gui 510 6";
	Inventory inv;

	void Open(params string[] commands) {
		Start("inventory", "wait 0.04");
		inv = Get<Inventory>("Player");
		Do(commands);
	}

	/// <summary>
	/// Slots sit 40 pixels apart, so Bag(1) clicks (323, 218).
	/// </summary>
	static string Bag(int i) {
		return $"gui {283 + 40 * i} 218";
	}

	static string Hotbar(int i) {
		return $"gui {353 + 40 * i} 580";
	}

	/// <summary>
	/// Cell(2, 2) clicks (186, 290).
	/// </summary>
	static string Cell(int column, int row) {
		return $"gui {106 + 40 * column} {210 + 40 * row}";
	}

	static string ArmourSlot(int i) {
		return $"gui 820 {210 + 40 * i}";
	}

	/// <summary>
	/// Compares name and count as one tuple, so a failure shows both.
	/// </summary>
	static void Holds(Inventory.ItemStack stack, string name, int num) {
		Assert.Equal((name, num), (stack.name, stack.num));
	}

	/// <summary>
	/// Single throws unless the Player has exactly one direct child with that name.
	/// </summary>
	static bool Held(string model) {
		return Engine.Find("Player").transform.Cast<Transform>().Single(t => t.name == model).gameObject.activeSelf;
	}

	/// <summary>
	/// Counts the world objects tagged Item that are still lying about.
	/// </summary>
	static int Items() {
		return GameObject.FindGameObjectsWithTag("Item").Length;
	}

	[Fact]
	public void EPicksUpTheNearestItemInReach() {
		Open("key E", "key E");
		Holds(inv.invs[1], "Stone", 1);
		Holds(inv.invs[2], "Stick", 1);
		Assert.Equal("Stone", inv.invs[1].item.name);
		Assert.Equal(2, Items());
		// Only one more item is picked up. It stacks onto slot 1, leaving slot 3 empty and one
		// item in the world.
		Do("key E", "key E");
		Holds(inv.invs[1], "Stone", 2);
		Holds(inv.invs[3], "", 0);
		Assert.Equal(1, Items());
	}

	[Fact]
	public void QOpensTheBagAndTheTogglesWhileTheHotbarStays() {
		Open();
		Assert.False(Shown("CameraTwo"));
		Assert.Equal(5, Engine.LastGui.Count(c => c.Kind == "Button"));
		Do("key Q", "wait 0.02");
		Assert.True(Shown("CameraTwo"));
		// Opening the bag adds 12 slot buttons and 2 toggles to the 5 hotbar buttons.
		Assert.Equal(5 + 12 + 2, Engine.LastGui.Count(c => c.Kind == "Button"));
		Assert.Contains(Engine.LastGui, c => c.Text == "Craft");
		Do("key Q", "wait 0.02");
		Assert.False(Shown("CameraTwo"));
		Assert.Equal(5, Engine.LastGui.Count(c => c.Kind == "Button"));

		// With 26 empty slots, opening must finish within five seconds and lay out 25 distinct
		// rects inside 750 by 450.
		inv.invs = Enumerable.Range(0, 26).Select(i => new Inventory.ItemStack { name = "" }).ToArray();
		Assert.True(Task.Run(() => Do("key Q", "wait 0.02")).Wait(5000));
		var bag = Engine.LastGui.Where(c => c.Kind == "Button" && c.Rect.y > 150 && c.Rect.y < 450).Select(c => c.Rect).ToList();
		Assert.Equal(25, bag.Distinct().Count());
		Assert.All(bag, r => Assert.True(r.x + r.width <= 750 && r.y + r.height <= 450));
	}

	[Fact]
	public void ClicksMoveStacksThroughTheHand() {
		Open("key E", "key E", "key Q", Bag(1));
		Holds(inv.SelectedItem, "Stone", 1);
		Holds(inv.invs[1], "", 0);
		// The Stone is put on empty hotbar slot 0 and the Stick is picked up. Clicking slot 0
		// again swaps them, leaving the Stone in the hand.
		Do(Hotbar(0), Bag(2), Hotbar(0));
		Holds(inv.panel[0], "Stick", 1);
		Holds(inv.SelectedItem, "Stone", 1);
		inv.invs[3] = new Inventory.ItemStack { name = "Stick", num = 2, item = new Texture2D("Stick") };
		// The held Stone swaps with bag slot 3's Stick 2. That Stick merges onto the hotbar's
		// Stick 1, giving 3.
		Do(Bag(3), Hotbar(0));
		Holds(inv.panel[0], "Stick", 3);
		Holds(inv.invs[3], "Stone", 1);
		Do(Hotbar(0), Bag(0));
		Holds(inv.invs[0], "Stick", 3);
		Holds(inv.SelectedItem, "Helmet", 1);
	}

	[Fact]
	public void NumberKeysSelectAHotbarSlotAndShowItsModel() {
		Open();
		Assert.False(Held("Axe") || Held("Stone"));
		inv.panel[0] = new Inventory.ItemStack { name = "Stone", num = 1 };
		inv.panel[1] = new Inventory.ItemStack { name = "Axe", num = 1 };
		Do("key 2");
		Assert.True(Held("Axe"));
		Assert.False(Held("Stone"));
		// The marker sits at 333 plus 40 per slot: key 2 gives 373 and key 5 gives 493.
		Assert.Equal(373, Engine.LastGui.Single(c => c.Text == "select").Rect.x);
		Do("key 1");
		Assert.True(Held("Stone"));
		Assert.False(Held("Axe"));
		Do("key 5");
		Assert.False(Held("Axe") || Held("Stone"));
		Assert.Equal(493, Engine.LastGui.Single(c => c.Text == "select").Rect.x);
	}

	[Fact]
	public void GDropsOneItemTwoUnitsAheadThatCanBePickedUpAgain() {
		// G drops the hotbar Stone two units ahead at z 2 and clears both the count and the
		// texture.
		Open("key E", "key Q", Bag(1), Hotbar(1), "key G", "wait 0.02");
		GameObject dropped = Engine.Find("Stone(Clone)");
		Assert.Equal(2, dropped.transform.position.z);
		Holds(inv.panel[1], "", 0);
		Assert.Null(inv.panel[1].item);
		// G on an empty slot drops nothing, and E puts the clone back in bag slot 1.
		Do("key G", "key E");
		Assert.Null(Engine.Find("Stone(Clone)"));
		Holds(inv.invs[1], "Stone", 1);
	}

	[Fact]
	public void CraftingTurnsTheRecipesCellsIntoItsItem() {
		Open("key E", "key E", "key Q", Craft);
		inv.invs[1].num = 2;
		// Cell (0,0) is k12. It takes one Stone while bag slot 1 keeps the other.
		Do(Bag(1), Cell(0, 0), "wait 0.02");
		Holds(inv.k12, "Stone", 1);
		Holds(inv.invs[1], "Stone", 1);
		// A different held item swaps with the cell's.
		Do(Bag(2), Cell(0, 0));
		Holds(inv.k12, "Stick", 1);
		Holds(inv.SelectedItem, "Stone", 1);
		// The result is not taken while the hand holds something.
		Do(Cell(0, 0), Cell(0, 1), Bag(1), Result);
		Holds(inv.SelectedItem, "Stone", 1);
		// With an empty hand the Axe is taken and cells k12 and k22 are cleared.
		Do(Bag(1), Result);
		Holds(inv.SelectedItem, "Axe", 1);
		Holds(inv.k12, "", 0);
		Holds(inv.k22, "", 0);

		// A lone Stone in cell (2,2), which is k92, yields nothing, so the hand stays empty.
		Do(Hotbar(0), Bag(1), Cell(2, 2), Result);
		Holds(inv.k92, "Stone", 1);
		Holds(inv.SelectedItem, "", 0);
		Do("key 1", "key G");
		Assert.NotNull(Engine.Find("Axe(Clone)"));
	}

	[Fact]
	public void TheStackSplitOffACraftCellCanStillBeDropped() {
		// Three presses of E leave a Stone in bag slot 1 after one unit goes to cell k12. That
		// Stone can then be moved to the hotbar and dropped.
		Open("key E", "key E", "key E", "key Q", Craft, Bag(1), Cell(0, 0), "wait 0.02");
		Holds(inv.k12, "Stone", 1);
		Do(Bag(1), Hotbar(0), "key G", "wait 0.02");
		Assert.NotNull(Engine.Find("Stone(Clone)"));
		Holds(inv.panel[0], "", 0);
	}

	[Fact]
	public void OnlyArmourGoesIntoAnArmourSlotAndShowsWhileWorn() {
		// The armour slot refuses a Stone, so it stays in the hand.
		Open("key E", "key Q", Armour, Bag(1), ArmourSlot(0));
		Holds(inv.brona[0], "", 0);
		Holds(inv.SelectedItem, "Stone", 1);
		Do(Bag(1), Bag(0), ArmourSlot(0), "wait 0.02");
		Holds(inv.brona[0], "Helmet", 1);
		Assert.True(Shown("Helmet"));
		// Any stack flagged bronaa is accepted. A Cap swaps the Helmet out and hides its model.
		inv.invs[2] = new Inventory.ItemStack { name = "Cap", num = 1, bronaa = true };
		Do(Bag(2), ArmourSlot(0));
		Holds(inv.SelectedItem, "Helmet", 1);
		Assert.False(Shown("Helmet"));
		Do(ArmourSlot(0), Bag(2), "wait 0.02");
		Assert.True(Shown("Helmet"));
		Do(ArmourSlot(0));
		Holds(inv.SelectedItem, "Helmet", 1);
		Assert.False(Shown("Helmet"));
	}
}
