/*
 * Publishes the enabled instance through staticscript; LevelSelectionPage puts the level-selection
 * clip on the music source and plays it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	//===>Reference
	public static SoundManager staticscript;

	public AudioSource mAudio_music;
	public AudioClip mClip_levelSelection;

	void OnEnable()
	{
		if(staticscript == null)
		{staticscript = this;}
	}

	void OnDisable()
	{
		if(staticscript != null)
		{staticscript = null;}
	}

	public void LevelSelectionPage()
	{
		mAudio_music.clip = mClip_levelSelection;
		mAudio_music.Play();
	}
}
