// Stand-in for the Everyplay screen-recording plug-in: a recording flag, each change written as a line.
using UnityEngine;

public static class Everyplay
{
    static bool recording;

    public static void StartRecording()
    {
        if (recording) return;
        recording = true;
        Engine.Write("Everyplay: start recording");
    }

    public static void StopRecording()
    {
        if (!recording) return;
        recording = false;
        Engine.Write("Everyplay: stop recording");
    }

    public static bool IsRecording() { return recording; }

    // No frames are recorded here, so their rate changes nothing.
    public static void SetTargetFPS(int fps) { }

    internal static void Reset() { recording = false; }
}
