using UnityEngine;

public class CoinManager : MonoBehaviour {
	// Set in the Inspector like any public value.
	public int coins;

	public int GetCoins() {
		return this.coins;
	}

	public void RemoveCoins(int amount) {
		this.coins -= amount;
	}
}
