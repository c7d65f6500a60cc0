using UnityEngine;

/// <summary>
/// Carries its parcel along the belt at the speed Stats sets, read each frame so that SlowSpeed and
/// NormalSpeed take effect at once.
/// </summary>
public class Conveyer : MonoBehaviour {

	void Update () {
		transform.position += Vector3.right * Stats.Instance.conveyerSpeed * Time.deltaTime;
	}
}
