using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Routes steering and drop input to the spawned car and spaceship, and toggles the controls on
/// death and revive.
/// </summary>
public class ControlButtonsPanel : MonoBehaviour
{
    // refereces
    Spaceship spaceship;     // used to drop the livestock
    CarMovement carMovement; // used for right and left buttons

    // component
    Animator anim;

    // objects
    [SerializeField]
    GameObject DropButton;                    // button to drop the livestock
    [SerializeField]
    List<GameObject> controllButtons = new List<GameObject>(); // buttons hidden when car is in the deadzone

    // first level tutorial
    [SerializeField]
    bool FinishedTutorial;        // boolean
    [SerializeField]
    GameObject tutorialPanel; // LR button tutorial

    #region GameFunctionality
    // awake function
    void Awake()
    {
        // grad references
        anim = GetComponent<Animator>();
    }

    // add listeners
    void OnEnable()
    {
        GlobalVars.EventsClass.SetSpaceship += SetSpaceship;
        GlobalVars.EventsClass.SetCar += SetCar;
        // Pausing also ends the tutorial hint permanently.
        GlobalVars.EventsClass.GamePaused += HideLRImage;

        GlobalVars.EventsClass.PlayerKilled += DeactivateControllButtons;
        GlobalVars.EventsClass.PlayerRevived += ActivateControllButtons;
    }
    // remove listeners
    void OnDisable()
    {
        GlobalVars.EventsClass.SetSpaceship -= SetSpaceship;
        GlobalVars.EventsClass.SetCar -= SetCar;
        GlobalVars.EventsClass.GamePaused -= HideLRImage;

        GlobalVars.EventsClass.PlayerKilled -= DeactivateControllButtons;
        GlobalVars.EventsClass.PlayerRevived -= ActivateControllButtons;
    }

    // set spaceship references on spawn
    void SetSpaceship(GameObject ship)
    {
        spaceship = ship.GetComponent<Spaceship>();
        DropButton.SetActive(true);
    }

    // set car references on spawn
    void SetCar(GameObject obj)
    {
        carMovement = obj.GetComponent<CarMovement>();
        // A new car shows the controls and, if the tutorial is unfinished, schedules its hint.
        ActivateControllButtons();
    }

    // if player mess up, deactivate buttons for a time period
    void ActivateControllButtons()
    {
        // if level has not been started show tutorial text after 1 sec
        if (!FinishedTutorial)
        {
            // Called by name, so renaming ShowTuto breaks it without a compile error. Each revive
            // before the tutorial ends schedules another call.
            Invoke("ShowTuto", 1f);
        }

        ControlButtonsAre(true);
    }
    void DeactivateControllButtons()
    {
        // when player is killed hide tutorial text in case he/she missed the zone colleciton then pressed the rocket button in desperation
        if (!FinishedTutorial)
        {
            // HideLRImage also marks the tutorial finished, so dying before pressing a steering
            // button ends the hint for good.
            HideLRImage();
        }

        ControlButtonsAre(false);
    }

    // activate tutorial text function
    void ShowTuto()
    {
        tutorialPanel.SetActive(true);
        TimeManager.TutorialTime(); // slow time but don't pause to not mess around with the player the whole needed actions
    }

    // tutorial done button
    public void TutorialPanelDone()
    {
        tutorialPanel.SetActive(false);
        TimeManager.EndTutorial();           // set time back to 1
        // Trigger names must match the Animator's parameters.
        anim.SetTrigger("LRIn");             // show the Left/Right buttons
    }

    // set the boolean of the left and right buttons on button down function
    public void RightButtonIs(bool x)
    {
        // Needs SetCar to have run first; carMovement stays null until a car spawns.
        carMovement.SetRightButton(x);
        HideLRImage();
    }
    public void LeftButtonIs(bool x)
    {
        carMovement.SetLeftButton(x);
        HideLRImage();
    }

    // hide Left/Right buttons if player pressed them once
    public void HideLRImage()
    {
        // Runs once; later button presses and pauses skip the LRHide trigger.
        if (!FinishedTutorial)
        {
            FinishedTutorial = true; // don't show it any time again
            CancelInvoke("ShowTuto");
            anim.SetTrigger("LRHide");
        }
    }

    // drop cow button
    public void DropCarButton()
    {
        // Stays hidden until SetSpaceship or ActivateDropButton shows it again.
        DropButton.SetActive(false); // can drop cow once
        spaceship.DropCar();
    }

    // activate/hide all the control buttons 
    void ControlButtonsAre(bool x)
    {
        foreach (GameObject item in controllButtons)
        {
            item.SetActive(x);
        }
    }
    #endregion

    // used to fix drop button bug (when player drops the cow while on the danger zine he/she will be killed but the drop button will be deactivated for some odd reason
    public void ActivateDropButton()
    {
        DropButton.gameObject.SetActive(true);
    }
    public void DeactivateDropButton() // also used to deactivate the drop button for the first level(when the tutorial boolean is set to false) until the player leaves the safezone
    {
        DropButton.gameObject.SetActive(false);
        // Hides the steering buttons as well, not just the drop button.
        ControlButtonsAre(false);
    }
}
