// Stand-in for the ClockStone Audio Toolkit (AudioController): prints the sounds it would play.
using System;

public static class AudioController {
	static float sGlobalVolume = 1;

	public static void Play(string name) {
		if (sGlobalVolume > 0) Console.WriteLine("sound: " + name);
	}
	public static void StopMusic(float fadeOut) { }
	public static void SetCategoryVolume(string category, float volume) { }
	public static void SetGlobalVolume(float volume) => sGlobalVolume = volume;
}
