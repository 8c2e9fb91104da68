// Stand-in for the FPS kit's components that the scripts reach: the player, its weapons and input,
// an enemy's damage and AI, and the level fade. The kit's movement, shooting and AI are not here: the
// host's commands set these fields as they would.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public bool crosshairEnabled = true;
    public float hitPoints = 100f;
    public bool crosshairOnEnemy;

    public void ChangeCrossHair(bool onEnemy)
    {
        crosshairOnEnemy = onEnemy;
    }

    public void HealPlayer(float healAmt)
    {
        hitPoints += healAmt;
    }
}

/// <summary>
/// Equips firstWeapon at Start: the player's child N is weapon N (1 to 3); weapon 0 is none of them.
/// </summary>
public class PlayerWeapons : MonoBehaviour
{
    public int firstWeapon;

    void Start()
    {
        for (int n = 1; n <= 3; n++) transform.GetChild(n).gameObject.SetActive(n == firstWeapon);
    }
}

public class InputControl : MonoBehaviour
{
    public bool fireHold;
}

public class CharacterDamage : MonoBehaviour
{
    public float hitPoints = 200f;
}

public class AI : MonoBehaviour
{
    public bool startShooting;
}

/// <summary>
/// A full-screen fade: it lasts the given seconds, then removes its own object.
/// </summary>
public class LevelLoadFade : MonoBehaviour
{
    public Color fadeColor;

    public void FadeAndLoadLevel2(Color color, float fadeLength, bool fadeIn)
    {
        fadeColor = color;
        Engine.Print("screen fades for " + fadeLength + " s");
        Invoke("FadeEnded", fadeLength);
    }

    void FadeEnded()
    {
        Destroy(gameObject);
    }
}
