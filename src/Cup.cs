/*
 * Makes a UI cup draggable under rules that depend on where it sits. A cup in an Outline can be
 * dragged only when nothing is stacked above it. In the slot panels a cup moves only in assemble
 * mode, and only when it has no upCup or its upCup slot is empty. During a drag, raycasts pass
 * through the cup to whatever lies below. On release the cup snaps to its current parent, and in
 * assemble mode the highlights are switched off and the upCup links between stacked slots are
 * updated.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Cup : MonoBehaviour , IBeginDragHandler, IDragHandler, IEndDragHandler {
	
	/// <summary>
	/// Shared across all cups and set only between the start and end of a drag.
	/// </summary>
	public static GameObject itemBeingDragged;

	public CupColor cupColor;
	public GameObject upCup;
	
	private GameController gameCtrl;
	
	public bool assembled;
	
	private void Start () {
		gameCtrl = GameObject.FindGameObjectWithTag ("MAIN").GetComponent <GameController> ();
	}
	
	public void OnBeginDrag(PointerEventData eventData) {
		if (TopmostCupInSlotsPanel() || TopCupInSlotsPanel() || MayGetCup()) {
			itemBeingDragged = gameObject;
			// Turning off raycasts lets pointer events reach the target under the dragged cup.
			GetComponent<CanvasGroup>().blocksRaycasts = false;
			if (gameCtrl.assembleMode && MayGetCup())
				gameCtrl.ActivatePanels(true);
		}
	}
	
	public void OnDrag(PointerEventData eventData) {
		if (TopmostCupInSlotsPanel() || TopCupInSlotsPanel() || MayGetCup()) {
			transform.position = Input.mousePosition;
		}
	}
	
	public void OnEndDrag(PointerEventData eventData) {
		itemBeingDragged = null;
		GetComponent<CanvasGroup>().blocksRaycasts = true;
		transform.position = transform.parent.position;
		
		if (gameCtrl.assembleMode) {
			gameCtrl.ActivatePanels(false);
			// If the slot below this cup's parent holds a cup, that cup's upCup is pointed at this
			// cup's slot. Otherwise upCup is cleared, unless the parent is a Slot with no
			// bottomSlot.
			if (UpCupExist()) {
				transform.parent.gameObject.GetComponent<Slot>().bottomSlot.transform.GetChild(0).GetComponent<Cup>().upCup = transform.parent.gameObject;
			}
			else
				if (!(transform.parent.gameObject && transform.parent.gameObject.GetComponent<Slot>() 
				    && !transform.parent.gameObject.GetComponent<Slot>().bottomSlot))
					upCup = null;
		}
	}
	
	private bool UpCupExist() {
		// A missing Slot component, a missing bottomSlot or an empty bottom slot throws, and the
		// catch turns any of these into false.
		try {
			Transform child = transform.parent.gameObject.GetComponent<Slot>().bottomSlot.transform.GetChild(0);
			if (child)
				return true;
		}
		catch {}
		return false;
	}
	
	private bool IsBottommostCup() {
		try {
			GameObject bottomSlot = transform.parent.gameObject.GetComponent<Slot>().bottomSlot;
			if (bottomSlot)
				return true;
		}
		catch {
		}
		return false;
	}
	
	private bool TopmostCupInSlotsPanel() {
		return transform.parent.tag != "Outline" && upCup == null && gameCtrl.assembleMode;
	}
	
	private bool TopCupInSlotsPanel() {
		return transform.parent.tag != "Outline" && upCup != null && upCup.transform.childCount == 0 && gameCtrl.assembleMode;
	}
	
	private bool MayGetCup() {
		return transform.parent.tag == "Outline" && !transform.parent.GetComponent<Outline>().HasUpperCup();
	}
}
