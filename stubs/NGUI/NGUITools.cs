// Stands in for NGUI's NGUITools: PlaySound only; the speaker is the host's output.
using UnityEngine;

public static class NGUITools {
	public static AudioSource PlaySound(AudioClip clip, float volume){
		if(clip != null){
			AudioListener.Hear("sound: " + clip.name, volume);
		}
		return null;
	}
}
