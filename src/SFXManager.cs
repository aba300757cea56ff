using UnityEngine;
using GlobalVars;

public class SFXManager : MonoBehaviour
{
    /// <summary>
    /// One clip per SFXtype, in the enum's order.
    /// </summary>
    [SerializeField] AudioClip[] Clips;

    static SFXManager Instance;
    static AudioSource audioS;

    void Awake()
    {
        Instance = this;
        audioS = GetComponent<AudioSource>();
    }

    public static void PlaySFXFor(SFXtype type)
    {
        audioS.volume = SittingsPanel.GetSFXVolume();
        audioS.PlayOneShot(Instance.Clips[(int)type]);
    }
}
