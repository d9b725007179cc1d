/*
 * Creates a HighScoresManager on a new GameObject whenever none is registered yet.
 */
using UnityEngine;

public class CreateHighScore : MonoBehaviour
{
    void Awake()
    {
        if(HighScoresManager.instance == null)
        {
            GameObject manager = new GameObject("HighScoreManager");
            manager.AddComponent<HighScoresManager>();
        }
    }
}
