/*
 * Sets a translucent tint on this object's image whenever a CloseCallTo event fires, then fades it
 * back to transparent every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class DangerPanel : MonoBehaviour
{
    // reference
    Image image;

    // control fading
    [SerializeField]
    float FadeSpeed; 
    Color ShowCol = new Color32(255, 255, 255, 100);
    Color HideCol = new Color32(255, 255, 255, 0);

    // assign image null reference
    void Awake()
    {
        image = GetComponent<Image>();
    }
    // add listeners
    void OnEnable()
    {
        GlobalVars.EventsClass.CloseCallTo += Show;
    }
    // remove listeners
    void OnDisable()
    {
        GlobalVars.EventsClass.CloseCallTo -= Show;
    }

    // show warning panel
    void Show(GlobalVars.ObstacleType type)
    {
        image.color = ShowCol;
    }

    // fade 
    void Update()
    {
        // Each frame closes FadeSpeed times deltaTime of the remaining gap, so the fade slows as
        // it nears zero; FadeSpeed 2 at 60 fps closes about 3% per frame.
        image.color = Color.Lerp(image.color, HideCol, FadeSpeed * Time.deltaTime);
    }
}
