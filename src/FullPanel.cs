/*
 * Tracks a fuel count from 0 to 8. Each ship spawn spends one unit, and while below full the count
 * refills by one unit every MinForNewFull minutes. The countdown runs in seconds in FixedUpdate.
 * On pause or quit, the current time goes into PlayerPrefs and a notification is scheduled; on
 * start or refocus, the time away becomes whole units plus a resumed countdown. The panel's
 * children hide when a ship spawns and show again on game restart.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class FullPanel : MonoBehaviour {

    //Refrences
    private MenuPanel menu;
    private RefillPanel refill;

    /// <summary>
    /// Filled in Start from the direct children, so Show toggles only those.
    /// </summary>
    private List<GameObject> children = new List<GameObject>();
    private List<string> BackCalls = new List<string> { "Welcome Back Pilot", "We cleaned the windshield", "We prepared the coffee for you", "Oxygen tank refilled", "Rise and shine", "Hope you came prepared" };

    /// <summary>
    /// Minutes per refilled unit; 6 gives a 360-second countdown.
    /// </summary>
    private int MinForNewFull = 6;

    [SerializeField]
    private float Timer;

    [SerializeField]
    private Image BarImage;
    [SerializeField]
    private Sprite[] BarSprites;
    [SerializeField]
    private Text TimerText;

    /// <summary>
    /// Static, so the count outlives this component; 8 means a full tank.
    /// </summary>
    private static int FullLeft = 8;

    public static void SetFullLeft(int x) {
        FullLeft = x;
    }

    public static int GetFullLeft() {
        return FullLeft;
    }

    void Awake() {
        menu = FindObjectOfType<MenuPanel>();
        refill = FindObjectOfType<RefillPanel>();
    }

    void Start() {
        foreach (Transform child in transform) {
            children.Add(child.gameObject);
        }

        LoadTime();
    }

    void OnEnable() {
        GlobalVars.EventsClass.SetSpaceship += hideObj;
        GlobalVars.EventsClass.RestartGame += showDeath;
    }

    void OnDisable() {
        GlobalVars.EventsClass.SetSpaceship -= hideObj;
        GlobalVars.EventsClass.RestartGame -= showDeath;
    }

    void hideObj(GameObject ship) {
        Show(false);
        // Each ship spawn spends one unit.
        FullLeft--;
    }

    void showDeath() {
        Show(true);
    }

    void FixedUpdate() {
        // At 8 the countdown pauses and the label reads Full.
        if(FullLeft == 8) {
            TimerText.text = "Full";
        }
        else {
            Timer -= Time.fixedDeltaTime;
            if (Timer <= 0) {
                FullLeft++;
                // Restarts the countdown for the next unit after each refill.
                Timer = MinForNewFull * 60;
            }

            TimerText.text = TimeString(Timer);
        }

        // The sprite is indexed by the count, so BarSprites needs nine entries, 0 through 8.
        BarImage.sprite = BarSprites[FullLeft];
    }

    string TimeString(float time) {
        string x = string.Empty;
        int y = (int)time;
        int min = y / 60;
        int sec = y % 60;

        // Pads the seconds, e.g. 65.9 s gives 1:05.
        if(sec < 10) {
            x = min.ToString() + ":0" + sec.ToString();
        }
        else {
            x = min.ToString() + ":" + sec.ToString();
        }

        return x;
    }

    public void Show (bool x) {
        foreach (GameObject child in children) {
            child.SetActive(x);
        }
    }

    public void OpenRefillPanel() {
        Show(false);
        menu.HideMenu(gameObject);
        refill.Show();
    }

    public static bool OutOfFull() {
        if(FullLeft == 0) {
            return true;
        }
        return false;
    }

    public static bool IsTankFull() {
        if (FullLeft == 8) {
            return true;
        }
        return false;
    }

    public static void AddToFuel(int x, bool ShowMessage) {
        FullLeft += x;
        // Capped at 8, so adding 3 to 7 gives 8.
        if (FullLeft > 8) {
            FullLeft = 8;
        }

        SFXManager.PlaySFXFor(GlobalVars.SFXtype.Cash);
        if (ShowMessage) {
            MessagePanel.ShowScreenMessage("+3 Fuel", Color.green);
        }
    }

    public static void FullFuel() {
        FullLeft = 8;
    }

    TimeSpan timeSpanFromLastOpened()
    {
        DateTime now = System.DateTime.Now;
        string val = PlayerPrefs.GetString("lastOpened");
        if (string.IsNullOrEmpty(val))
        {
            print("No Last Opened time found");
            return TimeSpan.Zero;
        }

        // The stored text is a DateTime.ToBinary value, read back with FromBinary.
        long lastOpened = System.Convert.ToInt64(val);
        DateTime old = System.DateTime.FromBinary(lastOpened);
        return now.Subtract(old);
    }

    private void OnApplicationPause(bool status) {
        if (status) {
            SaveTime();
        }
    }

    void OnApplicationFocus(bool Focused) {
        if (Focused) {
            LoadTime();
        }
    }

    void OnApplicationQuit()
    {
        SaveTime();
    }

    void SaveTime()
    {
        PlayerPrefs.SetString("lastOpened", System.DateTime.Now.ToBinary().ToString());
        // The tank is full after this unit's countdown and one MinForNewFull per unit after it.
        NotificationManager.fullGasAfter((int)((Timer + (7 - FullLeft) * MinForNewFull * 60) * 1000), !IsTankFull());
    }

    void LoadTime()
    {
        TimeSpan time = timeSpanFromLastOpened();
        PlayerPrefs.DeleteKey("lastOpened"); // the time away is credited once
        // Only whole minutes turn into units, e.g. 20 minutes away adds 3.
        int min = (int)time.TotalMinutes;

        FullLeft += min / MinForNewFull;
        if (FullLeft > 8)
        {
            FullLeft = 8;
        }

        if (min < MinForNewFull)
        {
            Timer = (MinForNewFull * 60) - ((min * 60) + time.Seconds);
        }
        else
        {
            // Takes the leftover minutes off the next unit's countdown; with 20 minutes away, 2
            // leftover minutes leave 360 - (120 + seconds).
            Timer = (MinForNewFull * 60) - (((min % MinForNewFull) * 60) + time.Seconds);
        }
    }
}
