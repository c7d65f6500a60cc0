using UnityEngine;

/// <summary>
/// Holds no behaviour. It may still be referenced on objects in the scene.
/// </summary>
public class ButtonSound : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
