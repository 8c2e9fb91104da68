/*
 * Two static ints that keep their values across scene loads: the current level, and a flag the
 * main menu checks to open weapon selection.
 */
using UnityEngine;

public class MyGameConstants  {
	public static int currentLevel,takeToWeaponSelection;
}
