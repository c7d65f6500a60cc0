/*
 * Holds the shared score and revealed-item display: ShowItem picks a random item, shows its name
 * and price and adds the price to scoreCount; HideItem clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Parcels : MonoBehaviour {

	public static Parcels Instance;

	public GameObject[] items;
	public Text itemName, itemCost, score, highScore;
	public int scoreCount;
	public float speed = 100f;

	void Awake(){
		Instance = this;
		itemName.text = string.Empty;
		score.text = "$" + scoreCount;
	}

	void Start(){
		highScore.text = "$" + PlayerPrefs.GetInt ("Score").ToString ();
	}

	void Update (){
		if (Time.timeScale > 0)
		{
			// deltaTime is scaled, so dividing by timeScale keeps the spin at speed degrees per
			// real second, for example 100 at timeScale 2.
			transform.Rotate (Vector3.up * speed * Time.deltaTime / Time.timeScale);
		}
	}

	public void ShowItem(){
		int randomItem = Random.Range (0, items.Length);
		// On index 0, half the rolls save a new high score and end the game; the other half
		// reroll.
		if (randomItem == 0) {
			int random2 = Random.Range (0, 2);
			if (random2 == 0) {
				if (scoreCount > PlayerPrefs.GetInt ("Score")) {
					PlayerPrefs.SetInt ("Score", scoreCount);
					PlayerPrefs.Save ();
				}
				GameMenu.Instance.OnEnd (scoreCount);
			} else {
				ShowItem ();
				return;
			}
		}
		items [randomItem].SetActive (true);
		TextOfTutotrial.NameAndPrice nap = TextOfTutotrial.GetText (randomItem);
		itemName.text = nap.itemName;
		itemCost.text = "$" + nap.itemPrice;
		scoreCount += nap.itemPrice;
		score.text = "$" + scoreCount;
	}

	public void HideItem(){
		for (int i = 0; i < items.Length; i++) {
			items [i].SetActive (false);
			itemName.text = string.Empty;
			itemCost.text = string.Empty;
		}
	}
}
