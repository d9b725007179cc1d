using UnityEngine;

/// <summary>
/// The player's gems, saved under "gems". One gem pays for a retry or a continue.
/// </summary>
public class LP_Gems : MonoBehaviour
{
    /// <summary>
    /// A negative amount spends gems.
    /// </summary>
    public void ModifyGemValue(int amount)
    {
        int gems = PlayerPrefs.GetInt("gems") + amount;
        PlayerPrefs.SetInt("gems", gems);
        LevelManager.instance.currentCurrencyLabel.text = gems.ToString();
    }

    public bool HasEnoughGems()
    {
        return PlayerPrefs.GetInt("gems") >= 1;
    }
}
