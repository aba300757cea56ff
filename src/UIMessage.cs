/*
 * Floating text popup: enabling it restores the captured color, starts a lifetime timer and
 * subscribes to pause so it hides; each physics step fades and raises it until the timer passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMessage : MonoBehaviour {

	Vector3 AwakePos;

	Text theText;

	[SerializeField]
	float UpSpeed;
	[SerializeField]
	float lifeTime;
	[SerializeField]
	float fadeSpeed;


	float timer;

	Color OriginalCol;
	// Use this for initialization
	void Awake () {
		theText = GetComponent<Text>();
		OriginalCol = theText.color;
	}

	void OnEnable()
	{
		timer = Time.time + lifeTime;
		// Overwrites any earlier SetMessage color, so call SetMessage after activation.
		theText.color = OriginalCol;
		GlobalVars.EventsClass.GamePaused += Deactivate;
	}

	private void OnDisable()
	{
		GlobalVars.EventsClass.GamePaused -= Deactivate;
	}

	void Deactivate()
	{
		gameObject.SetActive(false);
	}

	void FixedUpdate () {
		if(timer < Time.time)
		{
			gameObject.SetActive(false);
		}


		Color temp = theText.color;

		// Subtracted per fixed step, not scaled by time.
		temp.a -= fadeSpeed;

		theText.color = temp;

		transform.position +=  Vector3.up * UpSpeed * Time.fixedDeltaTime;

	}

	public void SetMessage(string message, Color col)
	{
		theText.text = message;
		theText.color = col;
	}
}
