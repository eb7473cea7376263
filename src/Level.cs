/*
 * Holds one level's slot arrays and side panels, which LevelInit copies into GameController.
 */
using UnityEngine;

public class Level : MonoBehaviour {
	public GameObject leftPanel;
	public GameObject rightPanel;
	public GameObject[] leftSlots;
	public GameObject[] rightSlots;

	private void Start () {	
	}

	private void Update () {
	}
}
