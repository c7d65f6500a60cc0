/*
 * Turns screen taps into parcel pickups while no action menu is open, and shows an interstitial
 * after every 50 such taps.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public LayerMask hitMask;

	int tapCount;

	void Update(){
		if (Input.GetMouseButtonDown (0) && Stats.Instance.isAction == false) {
			PickUpPackage ();
			tapCount++;
			Debug.Log (tapCount);
			if (tapCount >= 50) {
				tapCount = 0;
				if (AdsManager.Instance != null) {
					AdsManager.Instance.ShowInterstitial ();
				}
			}
		}
	}

	void PickUpPackage(){
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		// The ray starts at this object's position, using only the direction of the camera ray
		// through the touch point; only hitMask layers within 500 units count.
		Physics.Raycast (transform.position, ray.direction, out hit, 500, hitMask);
		if (!hit.collider)
			return;
		hit.collider.gameObject.GetComponent<Package> ().OpenActionMenu ();
		// Each picked parcel speeds up the whole game by 0.005. After 100 picks timeScale is 0.5
		// above its start.
		Stats.Instance.timeSpeed += 0.005f;
		Time.timeScale = Stats.Instance.timeSpeed;
		Debug.Log (Time.timeScale);
	}
}
