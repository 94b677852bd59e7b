/*
 * Plays a clip picked by position from EffectUrl, looping it on request, and stops playback when
 * asked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackgoundSoundControler : MonoBehaviour
{

    public List<AudioClip> EffectUrl;
	private AudioSource source;

	// Use this for initialization
	void Start ()
	{
		source = GetComponent<AudioSource> ();

	}
	
	public void PlayEffectSound(int index,bool repeat){
		// An index outside EffectUrl throws before playback changes.
		audio.clip = EffectUrl[index];
		audio.loop = repeat;
		audio.Play();
	}
	public void StopEffectSound(){
		audio.Stop ();
	}
}
