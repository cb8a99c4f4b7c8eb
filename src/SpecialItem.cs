/*
 * Runs a collectible gift whose collected state is one character in a GameController string:
 * S1Gifts or S2Gifts, chosen by GiftType and indexed by GiftId. On Start an item already marked
 * '1' is removed. When the player picks it up, the character is set to '1', a popup is queued, and
 * a sound and particles are spawned. Any other GiftType does nothing.
 */
using UnityEngine;

public class SpecialItem : MonoBehaviour {
	public string GiftType;
	public int GiftId;
	// Use this for initialization
	void Start () {
		switch(GiftType) {
			case "S1Gifts":
				if(GameController.S1Gifts[GiftId] == '1') {
					Destroy(gameObject);
				}
				break;
			case "S2Gifts":
				if(GameController.S2Gifts[GiftId] == '1') {
					Destroy(gameObject);
				}
				break;
		}
	}

	private void OnTriggerEnter2D(Collider2D col) {
		if(col.gameObject.name == "Player") {
			switch(GiftType) {
				case "S1Gifts":
					// Strings are immutable, so the character is replaced by removing one at
					// GiftId and inserting "1". For "0100" and GiftId 2 this gives "0110".
					GameController.S1Gifts = GameController.S1Gifts.Remove(GiftId, 1).Insert(GiftId, "1");
					Destroy(gameObject);
					GameObject.Find("FinishPopups").GetComponent<PopupsRoot>().AddToQueue("[K]");
					Instantiate(Resources.Load(SoundData.GameSpecialItemCollect));
					Instantiate(Resources.Load("Particles/GiftParticle"), transform.position, transform.rotation);
					break;
				case "S2Gifts":
					GameController.S2Gifts = GameController.S2Gifts.Remove(GiftId, 1).Insert(GiftId, "1");
					Destroy(gameObject);
					GameObject.Find("FinishPopups").GetComponent<PopupsRoot>().AddToQueue("[K]");
					Instantiate(Resources.Load(SoundData.GameSpecialItemCollect));
					Instantiate(Resources.Load("Particles/GiftParticle"), transform.position, transform.rotation);
					break;
			}
		}
	}
}
