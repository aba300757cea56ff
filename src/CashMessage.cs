/*
 * Floating reward text with a crystal icon: each enable starts a lifetime, then every fixed step
 * it rises and fades both text and icon until it deactivates itself, ready to be enabled again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashMessage : MonoBehaviour {

    private Text message;
    private Image CrystalImage;

    [SerializeField]
    private float UpSpeed;

    [SerializeField]
    private float lifeTime;
    [SerializeField]
    private float fadeSpeed;
    private float timer;

    void Awake() {
        message = transform.GetChild(0).GetComponent<Text>();
        CrystalImage = transform.GetChild(1).GetComponent<Image>();
    }

    void OnEnable() {
        // Only the icon's alpha is reset here; the text colour, alpha included, comes from
        // SetMessage.
        timer = Time.time + lifeTime;
        CrystalImage.color = Color.white;
    }

    void FixedUpdate() {
        if (timer < Time.time) {
            gameObject.SetActive(false);
        }
        Color C = message.color;
        // Alpha drops by fadeSpeed per fixed step, not per second.
        C.a -= fadeSpeed;
        message.color = C;

        Color D = CrystalImage.color;
        D.a -= fadeSpeed;
        CrystalImage.color = D;
        transform.position += Vector3.up * UpSpeed * Time.fixedDeltaTime;
    }

    public void SetMessage(string num, Color col) {
        message.text = num;
        message.color = col;
    }
}
