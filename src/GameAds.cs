using UnityEngine;

/// <summary>
/// Shows an ad when one is ready; without one, the next-level panel comes back at once.
/// </summary>
public class GameAds : MonoBehaviour
{
    public void RunAd()
    {
        if (Advertisement.isReady)
        {
            Advertisement.Show();
        }
        else
        {
            LevelManager.instance.NoAdsAvaible();
        }
    }
}
