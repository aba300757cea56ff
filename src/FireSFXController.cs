/*
 * Copies SittingsPanel's SFX volume onto this object's AudioSource on every physics step.
 */
using UnityEngine;
public class FireSFXController : MonoBehaviour
{
    private AudioSource audioS;
    private void Awake()
    {
        audioS = GetComponent<AudioSource>();
    }
    void FixedUpdate()
    {
        audioS.volume = SittingsPanel.GetSFXVolume();
    }
}
