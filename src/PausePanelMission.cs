/*
 * Shows one mission row on the pause screen: the mission text, a progress slider and a percentage
 * label, all found by child index in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanelMission : MonoBehaviour
{
	Slider progressSlider;
	Text missionText;
	Text missionTextPercentage;

	void Awake()
	{
		missionText = transform.GetChild(0).GetComponent<Text>();
		progressSlider = transform.GetChild(1).GetComponent<Slider>();
		missionTextPercentage = transform.GetChild(1).GetChild(2).GetComponent<Text>();
	}

	public void SetMission(string text, float percentage)
	{
		missionText.text = text;
		// The fraction is truncated, not rounded: 0.456 becomes "%45". The slider is given the raw
		// 0 to 1 fraction.
		missionTextPercentage.text = "%" + (int)(percentage * 100);
		progressSlider.value = percentage;
	}
}
