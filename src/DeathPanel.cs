/*
 * Runs the end-of-round summary on the PlayerDead event. It computes score, round time, mission
 * bonus, total and crystals, animates each figure counting up, and credits the crystals. OK
 * restarts the game, while Again restarts and spawns a new ship at once unless fuel is out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeathPanel : MonoBehaviour
{

	private MenuPanel menuPanel;

    //References
    private PlayerManager playerManager;
    private Animator anim;
    [SerializeField]
    private Button OKButton;
    [SerializeField]
    private Button AgainButton;
    [Space]
    [SerializeField]
    private Text ScoreText;
    [Space]
    [SerializeField]
    private Text TimeMinText;
    [Space]
    [SerializeField]
    private Text TimeSecText;
    [Space]
    [SerializeField]
    private Text MissionCompleatedText;
    [Space]
    [SerializeField]
    private Text TotalText;
    [Space]
    [SerializeField]
    private Text CrystalsNumText;

	void Awake()
	{
        //References
        anim = GetComponent<Animator>();
        playerManager = FindObjectOfType<PlayerManager>();
		menuPanel = FindObjectOfType<MenuPanel>();
	}

	void OnEnable()
	{
		GlobalVars.EventsClass.PlayerDead += Show;
	}

	void OnDisable()
	{
		GlobalVars.EventsClass.PlayerDead -= Show;
	}

	void Show()
	{
        anim.SetTrigger("Show");

        OKButton.interactable = true;
        AgainButton.interactable = true;

        // Each whole second of round time counts as one point. For example, a score of 1200, 95 s
        // and a completed mission give a total of 1795 and 179 crystals, since integer division
        // drops the remainder.
        int score = ScorePanel.GetScore();
        int time = (int)TimeManager.GetRoundTime();
        int missionScore;
        if (MissionManager.CompleatedMission()) {
            missionScore = 500;
        }
        else {
            missionScore = 0;
        }
        int total = score + time + missionScore;
        int crystals = total / 10;

        StartCoroutine(SetNumUp(ScoreText, score, string.Empty));
        StartCoroutine(SetNumUp(MissionCompleatedText, missionScore, "+"));
        SetTime();
        StartCoroutine(SetNumUp(TotalText, total, string.Empty));
        StartCoroutine(SetNumUp(CrystalsNumText, crystals, "+"));

        // Crystals are credited right away, while the on-screen figures are still counting up.
        EconomyManager.AddCrystals(crystals);

        MessagePanel.ShowCashMessage("+" + crystals.ToString(), Color.green);
    }

    void SetTime() {
        int time = (int)TimeManager.GetRoundTime();
        // Splits the time into minutes and seconds, e.g. 95 s gives 1 and 35; a "0" prefix pads
        // single digits, so the minutes show as 01.
        int min = time / 60;
        if (min != 0) {
            if (min < 10) {
                StartCoroutine(SetNumUp(TimeMinText, min, "0"));
            }
            else {
                StartCoroutine(SetNumUp(TimeMinText, min, string.Empty));
            }
        }
        else {
            TimeMinText.text = "00";
        }
        int sec = time % 60;
        if (sec < 10) {
            StartCoroutine(SetNumUp(TimeSecText, sec, "0"));
        }
        else {
            StartCoroutine(SetNumUp(TimeSecText, sec, string.Empty));
        }

    }

    IEnumerator SetNumUp(Text T, float S, string StrBefor) {
        // A zero target is written at once with its prefix, e.g. "+0" for no mission bonus.
        if (S == 0) {
            T.text = StrBefor + "0";
            yield break;
        }
        yield return new WaitForSeconds(0.5f);
        // Counts up in ten equal steps of S/10, 0.05 s apart after a half-second delay, with the
        // last step clamped to S; a tick sound plays on each step.
        float F = S /10;
        float total = 0;
        while (total < S) {
            total += F;
            if (total > S) {
                total = S;
            }

            int x = (int)total;
            
            T.text = StrBefor + x.ToString();
            SFXManager.PlaySFXFor(GlobalVars.SFXtype.Tick);
            yield return new WaitForSeconds(0.05f);
        }
    }

    public void RestartGame()
    {
        anim.SetTrigger("Hide");
        OKButton.interactable = false;
        GlobalVars.EventsClass.CallRestartGame();
    }

    public void Again() {
        // With no fuel left the panel stays open and only a message shows.
        if (FullPanel.OutOfFull()) {
            MessagePanel.ShowScreenMessage("Out of Fuel", Color.yellow);
            return;
        }

        anim.SetTrigger("Hide");
        AgainButton.interactable = false;
        // Set before the restart event so the menu skips its animation for the immediate respawn.
        menuPanel.SkipAnim = true;
        GlobalVars.EventsClass.CallRestartGame();
        playerManager.SpawnShip();
    }
}
