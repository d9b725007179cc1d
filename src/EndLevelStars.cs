/*
 * Shows as many of the end-level star objects as the count asks and hides the rest: 2 shows the
 * first two, 0 shows none, and any count above the array's length shows all.
 */
using UnityEngine;

/// <summary>
/// The three stars of the end-of-level panel.
/// </summary>
public class EndLevelStars : MonoBehaviour
{
    public static EndLevelStars instance;

    public GameObject[] stars;

    private void Awake()
    {
        if (EndLevelStars.instance == null)
        {
            EndLevelStars.instance = this;
        }
    }

    public void ShowEndLevelStars(int numberOfStars)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < numberOfStars);
        }
    }
}
