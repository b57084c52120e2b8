// Stand-in for the audio toolkit's AudioController, written from the scripts' calls: no sound,
// it only records what was played.
using System.Collections.Generic;

public static class AudioController
{
    public static List<string> Played = new List<string>();

    public static void Play(string audioID)
    {
        Played.Add(audioID);
    }

    // Nothing ends here, so what was played once counts as playing.
    public static bool IsPlaying(string audioID)
    {
        return Played.Contains(audioID);
    }
}
