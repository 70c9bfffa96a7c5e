/*
 * Checks Player and the theme scene against the PlayerLoop stub. xUnit makes a new instance for
 * each test, so the constructor wipes the static scene, the pending coroutines and PlayerPrefs
 * before every test. Most tests build the scene with Scene.Build, run frames so Awake and Start
 * fire, and then assert on ThemeHandler, CoinManager and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

// One class: the tests share the scene in turn.
public class JobTests {
	public JobTests() {
		PlayerLoop.Reset();
		PlayerPrefs.DeleteAll();
	}

	[Fact]
	public void PlayerSumsPointsAndPrintsItsName() {
		Player player = new Player();
		player.addPoints(5);
		player.addPoints(-2);
		Assert.Equal(3, player.Points);
		Assert.False(player.AIPlayer);
		Assert.Equal("< name >", player.ToString());
	}

	[Fact]
	public void AwakeSavesAndRestoresUnlocks() {
		PlayerPrefs.SetInt("1", 1);
		ThemeHandler handler = Scene.Build(10);
		PlayerLoop.Run(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("0"));
		Assert.True(handler.Themes[1].unlocked);
		Assert.False(handler.Themes[2].unlocked);
	}

	[Fact]
	public void StartShowsTheFirstThemeOrDisablesWithoutThemes() {
		ThemeHandler handler = Scene.Build(10);
		PlayerLoop.Run(0.1f);
		Assert.Same(handler.Themes[0], handler.GetCurTheme());

		// Clearing the scene stops the first handler from being started again, so the next run
		// starts only the new objects.
		PlayerLoop.Reset();
		handler = Scene.Build(10);
		// Themes is set to null before the frames run, so Start finds no themes.
		handler.Themes = null;
		PlayerLoop.Run(0.1f);
		Assert.False(handler.enabled);
	}

	[Fact]
	public void ChangingThemesReplacesTheInstanceAndWraps() {
		ThemeHandler handler = Scene.Build(10);
		// Set before the first run so that Awake and Start see it.
		GameObject neon = handler.startTheme = new GameObject("Neon");
		PlayerLoop.Run(0.1f);
		handler.ChangeTheme(handler.GetCurTheme());
		PlayerLoop.Run(0.1f);
		Assert.Same(neon, handler.GetCurTheme().prefabInstace);
		handler.NextTheme();
		PlayerLoop.Run(0.1f);
		// The stub's Destroy drops an object from PlayerLoop.scene at once, so its absence there
		// marks the old instance as destroyed.
		Assert.DoesNotContain(neon, PlayerLoop.scene);
		Assert.Same(handler.Themes[0], handler.GetCurTheme());
		Assert.True(handler.Themes[0].prefabInstace.activeSelf);
	}

	[Fact]
	public void PurchaseUnlocksOnlyALockedThemeTheCoinsCover() {
		ThemeHandler handler = Scene.Build(10);
		PlayerLoop.Run(0.1f);
		CoinManager coins = GameObject.FindGameObjectWithTag("GameManager").GetComponent<CoinManager>();
		GameObject button = Scene.ShopItem("Neon");
		// Shop sits on the button's parent, where a message sent upwards from the button reaches
		// Play.
		Shop shop = button.transform.parent.gameObject.AddComponent<Shop>();
		handler.PurchaseTheme(button);
		Assert.True(handler.Themes[2].unlocked);
		Assert.Equal(1, PlayerPrefs.GetInt("2"));
		// From 10 coins, Neon's price of 9.5 is expected to leave 1, a charge of 9.
		Assert.Equal(1, coins.GetCoins());
		Assert.True(shop.played);

		// With 1 coin left, Night at 4.5 is out of reach.
		handler.PurchaseTheme(Scene.ShopItem("Night"));
		Assert.False(handler.Themes[1].unlocked);
		coins.coins = 10;
		// Neon is already unlocked, so buying it again must leave all 10 coins.
		handler.PurchaseTheme(Scene.ShopItem("Neon"));
		Assert.Equal(10, coins.GetCoins());
	}

	[Fact]
	public void RepeaterMovesOnEveryThreeSeconds() {
		ThemeHandler handler = Scene.Build(10);
		PlayerLoop.Run(0.1f);
		handler.StartCoroutine("repeater");
		// 6.5 s covers two three-second waits, stepping from Day through Night to Neon.
		PlayerLoop.Run(6.5f);
		Assert.Same(handler.Themes[2], handler.GetCurTheme());
	}

	private class Shop : MonoBehaviour {
		public bool played;

		private void Play(bool value) {
			this.played = true;
		}
	}
}
