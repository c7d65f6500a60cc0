using UnityEngine;

/// <summary>
/// Scene singleton holding the sounds that parcels and the game menu play.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager Instance;

	public AudioSource pickUp, boxAccept, boxKick, boxOpen, conveyer, lose;

	void Awake(){
		Instance = this;
	}
}
