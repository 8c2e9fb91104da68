/*
 * Key names for PlayerPrefs shared between scripts. For example, ShopManager writes the chosen gun
 * under gun, and GameHandler reads it back.
 */
using UnityEngine;

public class MyPlayerPrefs  { // This is for player prefs

	public static string levelsUnlocked= "LevelsUnlocked";
    public static string coins = "Coins";
    public static string gun = "Gun";
    public static string healthPacks = "HealthPacks";
    public static string removeAds = "RemoveAds";

    public static string noReload = "NoReload";
    public static string doubleHealth = "DoubleHealth";
    public static string unlimitedHealth = "UnlimitedHealth";
   
}
