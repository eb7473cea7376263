/*
 * Asks AdsManager, when one exists, for an ad at loc on scene start.
 */
using UnityEngine;

public class AdsRunAtStart : MonoBehaviour {

	public Location loc;
	
	private void Start () {
		if (AdsManager.Instance) {
			AdsManager.Instance.ShowAds (loc);
		}
	}
}
