/*
 * Accepts a dropped cup of matching color into an empty slot when the slot's position in the stack
 * is currently fillable. Each accepted drop reparents the cup and calls NextSlot. In assemble mode
 * it also calls PrevStep.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Slot : MonoBehaviour, IDropHandler {

	public CupColor slotColor;
	public GameObject upperSlot;
	public GameObject bottomSlot;

	GameController gameCtrl;

	void Start(){
		gameCtrl = GameObject.FindGameObjectWithTag("MAIN").GetComponent<GameController>();
	}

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
		if (!item && Cup.itemBeingDragged 
            && NeededSlot() 
            && Cup.itemBeingDragged.GetComponent<Cup>().cupColor == slotColor) {

			Cup.itemBeingDragged.transform.SetParent(transform);
			gameCtrl.NextSlot();

			if(gameCtrl.assembleMode){
				gameCtrl.PrevStep();
			}
		}
	}

	/// <summary>
	/// Fillable when there is no bottom slot and the upper slot is absent or empty. It is also
	/// fillable when the bottom slot holds a cup and the upper slot is either absent or empty.
	/// </summary>
	bool NeededSlot(){
		bool res = false;
		if(!bottomSlot && (!upperSlot || upperSlot.transform.childCount == 0)){
			res = true;
		}else
		if(bottomSlot && bottomSlot.transform.childCount >0 && upperSlot && upperSlot.transform.childCount == 0){
			res = true;
		}else
		if(bottomSlot && bottomSlot.transform.childCount >0 && !upperSlot){
			res = true;
		}

		return res;
	}
}
