/*
 * Drives one parcel on the conveyor. A tap from Player opens its action menu, slows the conveyor
 * and sets Stats.isAction, which stops spawning and further taps. Skip, Kick and
 * ShowWhatInsidePackage finish the parcel through HasBeenDone, which restores speed and clears
 * isAction. Trigger zones tagged TurnOff and Destroyer handle parcels that pass by.
 */
using UnityEngine;

public class Package : MonoBehaviour {
	
	Rigidbody rb;
	public GameObject choiseOfAction;
	Animator anim;
	/// <summary>
	/// done marks a finished parcel and blocks reopening; tap marks an open menu.
	/// </summary>
	bool done;
	bool tap;
	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody>();
		anim = GetComponent<Animator> ();
	}

	void Upadte(){
		if (Stats.Instance.missedBoxCount <= 0 || Parcels.Instance.items [0] == true) {
			choiseOfAction.SetActive (false);
			Stats.Instance.isAction = true;
		}
	}

	void OnTriggerEnter(Collider collider){
		if (collider.gameObject.tag == "Destroyer") {
			Destroy (gameObject);
		}
		if (collider.gameObject.tag == "TurnOff" && tap == true) {
			Stats.Instance.isAction = false;
			Stats.Instance.NormalSpeed ();
			choiseOfAction.SetActive (false);
			tap = false;
		}
		// Runs after the check above, so a parcel whose menu was open but never finished both
		// closes the menu and counts as missed.
		if (collider.gameObject.tag == "TurnOff" && done == false) {
			Stats.Instance.MissBox ();
		}
	}

	public void OpenActionMenu(){
		if (done == true)
			return;
		choiseOfAction.SetActive (true);
		Stats.Instance.SlowSpeed ();
		Stats.Instance.isAction = true;
		tap = true;
		Parcels.Instance.HideItem ();
		SoundManager.Instance.pickUp.Play ();
	}

	public void Skip(){
		HasBeenDone ();
		Debug.Log ("Skip");
		choiseOfAction.SetActive (false);
		SoundManager.Instance.boxAccept.Play ();
		Parcels.Instance.scoreCount += 5;
		Parcels.Instance.score.text = "$" + Parcels.Instance.scoreCount.ToString ();
	}

	public void Kick(){
		rb.AddForce (Vector3.forward * 1000f);
		rb.AddForce (Vector3.up * 300f);
		HasBeenDone ();
		// The kicked parcel is removed 30 seconds later rather than at once, so the pushed body
		// keeps moving until then.
		Destroy (gameObject, 30f);
		SoundManager.Instance.boxKick.Play ();
		Parcels.Instance.scoreCount += 5;
		Parcels.Instance.score.text = "$" + Parcels.Instance.scoreCount.ToString ();
	}

	public void Open(){
		// Only starts the animator; the parcel is not marked done here.
		anim.enabled = true;
		choiseOfAction.SetActive (false);
	}

	public void ShowWhatInsidePackage(){
		SoundManager.Instance.boxOpen.Play ();
		Parcels.Instance.ShowItem ();
		HasBeenDone ();
	}

	void HasBeenDone(){
		Stats.Instance.isAction = false;
		Stats.Instance.NormalSpeed ();
		choiseOfAction.SetActive (false);
		done = true;
		tap = false;
	}
}
