/*
 * Holds shared game state: isAction, conveyor speed, time scale and missed parcels; ten misses end
 * the game with the current score.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stats : MonoBehaviour {
	public static Stats Instance;

	public bool isAction;

	public float conveyerSpeed;
	public float timeSpeed = 1f;
	float slowConveyerSpeed = 2f;
	float normalSpeed = 20f;

	public Text missedBox;
	public int missedBoxCount = 10;

	void Awake(){
		Instance = this;
		// The inspector value of conveyerSpeed becomes the normal speed; SlowSpeed halves it.
		normalSpeed = conveyerSpeed;
	}

	void Start () {
		isAction = false;
		Time.timeScale = timeSpeed;
	}

	public void SlowSpeed(){
		conveyerSpeed = normalSpeed / 2;
	}

	public void NormalSpeed(){
		conveyerSpeed = normalSpeed;
	}

	public void MissBox(){
		missedBoxCount--;
		missedBox.text = missedBoxCount + "/10";

		if (missedBoxCount <= 0) {
			GameMenu.Instance.OnEnd (Parcels.Instance.scoreCount);
		}
	}
}
