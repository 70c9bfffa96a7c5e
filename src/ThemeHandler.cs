/*
 * Manages a list of themes, each a prefab shown one at a time, and stores which themes are
 * unlocked in PlayerPrefs, keyed by list index. Awake syncs those flags, and Start adopts or picks
 * the active theme and finds a CoinManager on the object tagged GameManager. PurchaseTheme spends
 * coins to unlock a theme, and ChangeTheme swaps instances through the changeTheme coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ThemeHandler : MonoBehaviour {

	[System.Serializable]
	public class Theme {
		public GameObject prefabInstace;
		public GameObject prefab;
		public Texture2D previewIcon;
		public bool show = true;
		public string name = "Name";
		public bool unlocked = true;
		public float price;
		public UIAtlas mAtlas;
		public string mSpriteName;
		public bool showTheme = true;
	}
	

	public List<Theme> Themes;
	public GameObject startTheme;
	public UIAtlas mAtlas;
	private Theme curTheme;
    private CoinManager coinManager;

	private void Awake() {
		foreach (Theme child in this.Themes) {
			if (child.unlocked) {
                // A theme marked unlocked in the inspector is saved as 1 under its index (key "2"
                // for the third theme). The stored value then sets the field, so earlier purchases
                // carry over between runs.
                PlayerPrefs.SetInt(Themes.IndexOf(child).ToString(), 1);
            }
			if (PlayerPrefs.GetInt(Themes.IndexOf(child).ToString()) == 1) {
				child.unlocked = true;
			} else {
				child.unlocked = false;
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		if (startTheme == null) {
			Debug.Log ("Doesn't look like you have a theme active. Trying to set one for you.");
			if (Themes != null && Themes.Count > 0) {
				this.ChangeTheme (Themes [0]);
			}
			else {
				Debug.Log ("No themes...");
				this.enabled = false;
			}
		}
		else {
			curTheme = GetThemeFromPrefab(startTheme);
			// The object already in the scene is recorded as the instance, so the next theme
			// change destroys it.
			curTheme.prefabInstace = startTheme;
		}
        this.coinManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<CoinManager>();
	}
	
	public void ChangeTheme(Theme theme) {
		// This is a reference comparison, so choosing the current theme again does nothing.
		if (theme != this.curTheme) {
			this.StartCoroutine ("changeTheme", theme);
		}
	}

	public Theme GetCurTheme() {
		return this.curTheme;
	}

	public List<Theme> GetAllThemes() {
		return this.Themes;
	}

    public void NextTheme()
    {
        // Wraps past the end to the first theme. If there is no current theme, IndexOf gives -1,
        // so index 0 is used.
        int index = this.Themes.IndexOf(this.GetCurTheme()) + 1;
        if (index >= this.Themes.Count)
        {
            index = 0;
        }
        this.ChangeTheme(this.Themes[index]);
    }

	public Theme GetThemeFromPrefab(GameObject go) {
		foreach (Theme theme in this.Themes) {
			if (theme.prefab.name == go.name) {
				return theme;
			}
		}
		return null;
	}

    public void PurchaseTheme(GameObject messenger)
    {
        // The theme is found by the text of a sibling label named themeName under the messenger's
        // parent.
        string themeName = messenger.transform.parent.Find("themeName").GetComponent<UILabel>().text;
        foreach (Theme theme in this.Themes)
        {
            if (theme.name == themeName)
            {
				// The price is floored when coins are removed, so a price of 9.7 needs 9.7 coins
				// but removes only 9.
				if(coinManager.GetCoins() >= theme.price && !theme.unlocked)
				{
					theme.unlocked = true;
					PlayerPrefs.SetInt(this.Themes.IndexOf(theme).ToString(), 1);
		            coinManager.RemoveCoins(Mathf.FloorToInt(theme.price));
					messenger.SendMessageUpwards("Play", false, SendMessageOptions.DontRequireReceiver);
				}
            }
        }
    }
	

	private IEnumerator changeTheme(Theme theme) {
		// The clone stays inactive until the old instance is destroyed after the short wait.
		GameObject clone = (GameObject) Instantiate (theme.prefab);
		clone.SetActive (false);

		yield return new WaitForSeconds (0.001f);
		
		if (this.curTheme != null) {
			Destroy(this.curTheme.prefabInstace);
		}
		this.curTheme = theme;
		
		clone.SetActive (true);
		
		theme.prefabInstace = clone;
		
		Debug.Log ("Changing theme done!");

		yield return null;

	}
	
	/// <summary>
	/// Moves to the next theme every three seconds until the coroutine is stopped.
	/// </summary>
	private IEnumerator repeater() {
		while (true) {
			yield return new WaitForSeconds(3.0F);
			this.NextTheme();
		}
	}
}
