/*
 * Plays soundName through the audio manager at the main camera each time the object is enabled, if
 * isPlayOnEnable is set.
 */
using UnityEngine;

public class PlaySoundCom :  MonoBehaviour
{
	public bool isPlayOnEnable = false;
	public string soundName;


	public void PlaySound(string sound)
	{
		Main.GetAudioManager().PlayAudio(sound, false, Camera.main.transform, false);
	}

	public void OnEnable()
	{
		if (isPlayOnEnable)
		{
			PlaySound(soundName);
		}
	}
}
