/*
 * Builds a demo scene with a tagged coin manager and three themes, then drives it through
 * PlayerLoop and prints the theme and coin state after each step. The steps are a first run of
 * frames so Awake and Start fire, a step to the next theme, the repeater coroutine over seven
 * seconds, and a purchase by label. The first argument sets the starting coins (default 10) and
 * the second names the theme to buy (default Night). A Player's points are summed at the end.
 */
using System;
using UnityEngine;

// Unity's part: the scene, its frames and the buy click.
ThemeHandler handler = Scene.Build(args.Length > 0 ? int.Parse(args[0]) : 10);
PlayerLoop.Run(0.1f);
Console.WriteLine("Theme: " + handler.GetCurTheme().name);
handler.NextTheme();
PlayerLoop.Run(0.1f);
Console.WriteLine("Next: " + handler.GetCurTheme().name);
handler.StartCoroutine("repeater");
PlayerLoop.Run(7f);
Console.WriteLine("After 7 s: " + handler.GetCurTheme().name);

handler.PurchaseTheme(Scene.ShopItem(args.Length > 1 ? args[1] : "Night"));
foreach (ThemeHandler.Theme theme in handler.GetAllThemes()) {
	Console.WriteLine(theme.name + (theme.unlocked ? ": unlocked" : ": locked"));
}
Console.WriteLine("Coins left: " + GameObject.FindGameObjectWithTag("GameManager").GetComponent<CoinManager>().GetCoins());

Player player = new Player("Ann");
player.addPoints(5);
player.addPoints(-2);
Console.WriteLine(player + ": " + player.Points + " points");

public static class Scene {
	public static ThemeHandler Build(int coins) {
		GameObject manager = new GameObject("GameManager") { tag = "GameManager" };
		manager.AddComponent<CoinManager>().coins = coins;
		ThemeHandler handler = new GameObject("Themes").AddComponent<ThemeHandler>();
		handler.Themes = new() { Theme("Day", 0), Theme("Night", 4.5f), Theme("Neon", 9.5f) };
		return handler;
	}

	private static ThemeHandler.Theme Theme(string name, float price) {
		// Only a price of zero starts unlocked, so Day is the one free theme of the three.
		return new ThemeHandler.Theme { name = name, prefab = new GameObject(name), price = price, unlocked = price == 0 };
	}

	// The buy button, beside the "themeName" label.
	public static GameObject ShopItem(string themeName) {
		GameObject item = new GameObject("ShopItem");
		GameObject label = new GameObject("themeName");
		GameObject button = new GameObject("Buy");
		// The chained assignment gives the label and the button the same parent, the item, so they
		// sit side by side under it.
		label.transform.parent = button.transform.parent = item.transform;
		label.AddComponent<UILabel>().text = themeName;
		return button;
	}
}
