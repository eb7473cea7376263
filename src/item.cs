using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An inspector data holder pairing a name, a texture and a GameObject.
/// </summary>
public class item : MonoBehaviour {

	public string nams;
	public Texture2D image;
	public GameObject items;
}
