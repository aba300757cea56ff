/*
 * Shows the crystal counter when the player is killed and hides it on revival or final death,
 * driven by global events subscribed while enabled. The IsShown flag keeps repeated events from
 * firing the same animator trigger twice. The text is refreshed from EconomyManager every fixed
 * step.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrystalsPanel : MonoBehaviour
{

    private Animator anim;
    private Text crystalsText;
    private GameObject crystalsPanel;
    private bool IsShown;

    void Awake()
    {
        anim = GetComponent<Animator>();
        crystalsPanel = transform.GetChild(0).gameObject;
        crystalsText = transform.GetChild(0).GetChild(0).GetComponent<Text>();
    }

    void OnEnable()
    {
        GlobalVars.EventsClass.PlayerKilled += Show;
        GlobalVars.EventsClass.PlayerRevived += Hide;
        GlobalVars.EventsClass.PlayerDead += Hide;
    }

    void OnDisable()
    {
        GlobalVars.EventsClass.PlayerKilled -= Show;
        GlobalVars.EventsClass.PlayerRevived -= Hide;
        GlobalVars.EventsClass.PlayerDead -= Hide;
    }

    public void Show()
    {
        if (!IsShown)
        {
            anim.SetTrigger("Show");
            IsShown = true;
        }
    }

    public void Hide()
    {
        if (IsShown)
        {
            anim.SetTrigger("Hide");
            IsShown = false;
        }
    }

    void FixedUpdate()
    {
        crystalsText.text = EconomyManager.CrystalsNumString();
    }

}
