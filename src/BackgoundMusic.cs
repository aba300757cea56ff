/*
 * Each frame it sets the attached AudioSource volume to SittingsPanel.GetMusicVolume().
 */
using UnityEngine;

public class BackgoundMusic : MonoBehaviour 
{
    AudioSource audio;
    void Awake ()
    {
        audio = GetComponent<AudioSource>();
    }
	void Update () 
    {
        audio.volume = SittingsPanel.GetMusicVolume();
	}
}
