/*
 * Accepts dropped cups onto an outline while the game controller is in assemble mode. A cup is
 * taken only when the outline is empty, its color matches, any supporting bottom outlines are
 * filled, and it is not being moved from another outline. On a drop it is reparented under the
 * outline and the controller advances a step. HasUpperCup lets other code see whether anything
 * rests on this outline.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public enum CupColor { 
	green,
	yellow,
	blue
}

public class Outline : MonoBehaviour, IDropHandler {

	public CupColor outlineColor;
	public GameObject leftBottomCup;
	public GameObject rightBottomCup;
	public GameObject leftUpperCup;
	public GameObject rightUpperCup;

	GameController gameCtrl;

	void Start(){
		gameCtrl = GameObject.FindGameObjectWithTag("MAIN").GetComponent<GameController>();
	}

	/// <summary>
	/// The occupant is the first child transform, or null when there are no children.
	/// </summary>
	public GameObject item{
		get{
			if (transform.childCount > 0) {
				return transform.GetChild(0).gameObject;
			}
			return null;
		}
	}

	public void OnDrop (PointerEventData eventData)
	{
		// The parent-tag check stops a cup from hopping directly between two outlines.
		if (!item && Cup.itemBeingDragged && gameCtrl.assembleMode && HasTwoBottomCup() && 
            Cup.itemBeingDragged.GetComponent<Cup>().cupColor == outlineColor && 
            Cup.itemBeingDragged.transform.parent.tag != "Outline") {
			Cup.itemBeingDragged.transform.SetParent(transform);
			gameCtrl.NextStep();
		}
	}

	/// <summary>
	/// True for a base-row outline with no bottom references, or when both bottom outlines hold a
	/// cup. Only one reference set gives false.
	/// </summary>
	bool HasTwoBottomCup(){
		bool res = false;
		if (rightBottomCup == null && leftBottomCup == null) {
			res = true;
		}
		if (rightBottomCup != null 
            && leftBottomCup != null 
            && rightBottomCup.transform.childCount > 0 
            && leftBottomCup.transform.childCount > 0) {
			res = true;
		}
		
		return res;
	}

	/// <summary>
	/// True if either upper outline holds a child, otherwise false, including when both are null.
	/// </summary>
	public bool HasUpperCup(){
		bool res = false;
		if (rightUpperCup == null && leftUpperCup == null) {
			res = false;
		}
		if (rightUpperCup != null && rightUpperCup.transform.childCount > 0) {
            return true;
		}
		if (leftUpperCup != null && leftUpperCup.transform.childCount > 0) {
            return true;
		}
		
		return res;
	}
}
