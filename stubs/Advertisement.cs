// Stand-in for the ad service that GameAds calls: no ad is ready unless a test says so, and
// showing one only prints it.
using UnityEngine;

public static class Advertisement
{
    public static bool isReady;

    public static void Show()
    {
        Debug.Log("Advertisement: an ad is shown");
    }
}
