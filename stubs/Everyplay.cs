// Stand-in for the Everyplay screen-recording and sharing service: it keeps the recording state
// and prints what it does; nothing is recorded, shown or shared.
using UnityEngine;

public static class Everyplay
{
    private static bool recording;
    private static bool paused;

    public static void StartRecording()
    {
        recording = true;
        paused = false;
        Debug.Log("Everyplay: recording started");
    }

    public static void StopRecording()
    {
        recording = false;
        paused = false;
        Debug.Log("Everyplay: recording stopped");
    }

    public static void PauseRecording()
    {
        paused = true;
        Debug.Log("Everyplay: recording paused");
    }

    public static void ResumeRecording()
    {
        paused = false;
        Debug.Log("Everyplay: recording resumed");
    }

    public static bool IsRecording()
    {
        return recording;
    }

    public static bool IsPaused()
    {
        return paused;
    }

    public static void SetMetadata(string key, object value)
    {
        Debug.Log("Everyplay: metadata " + key + " = " + value);
    }

    public static void TakeThumbnail()
    {
        Debug.Log("Everyplay: thumbnail taken");
    }

    public static void PlayLastRecording()
    {
        Debug.Log("Everyplay: playing the last recording");
    }

    public static void ShowSharingModal()
    {
        Debug.Log("Everyplay: sharing dialog shown");
    }

    public static void Show()
    {
        Debug.Log("Everyplay: home shown");
    }
}
