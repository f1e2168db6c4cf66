/*
 * Each enable stores that instance's audioPath in a static path shared by all instances; Play
 * hands this instance's source to the audio manager only when the shared path is set, and
 * disabling stops the shared path.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {
	public static string sceneAudiopath;
	public bool isPlay;
	public bool isMusic;
	public AudioSource audioSource;
	public string audioPath;

	public void OnEnable()
    {
		sceneAudiopath = audioPath;
    }

	public void OnDisable()
	{
		StopAudio ();
	}
	
	public void Play()
	{
		if (!string.IsNullOrEmpty (sceneAudiopath)) {
				Main.GetAudioManager().AddAudio (audioSource, audioPath, isMusic);
		}
	}

	public static void StopAudio()
	{
		if (!string.IsNullOrEmpty (sceneAudiopath)) {
			Main.GetAudioManager().StopAudio (sceneAudiopath);
		}
	}

}
