/*
 * Clears the saved tournament from PlayerPrefs: four fixed keys plus four per-slot keys for each
 * slot, then removes this component.
 */
using UnityEngine;

[System.Serializable]
public class DeleteTournamentData : MonoBehaviour {

	// deletes every key of the tournament, then itself: callers wait for that
	public void Start () {
		PlayerPrefs.DeleteKey("Tournament");
		PlayerPrefs.DeleteKey("TournamentOponent1Slot");
		PlayerPrefs.DeleteKey("TournamentOponent2Slot");
		PlayerPrefs.DeleteKey("TournamentFinale");
		// Slots 0 to 13: 14 × 4 = 56 slot keys.
		for(int i = 0; i < 14; i++) {
			PlayerPrefs.DeleteKey("TournamentSlotState" + i);
			PlayerPrefs.DeleteKey("TournamentSlotCountry" + i);
			PlayerPrefs.DeleteKey("TournamentSlotCountryName" + i);
			PlayerPrefs.DeleteKey("TournamentSlotScore" + i);
		}
		Destroy(this);
	}

	public void Main () {
	}
}
