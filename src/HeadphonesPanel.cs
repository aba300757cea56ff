/*
 * Loads the scene named "Game" through the legacy Application.LoadLevel call.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadphonesPanel : MonoBehaviour {

	public void GameScene()
	{
		Application.LoadLevel("Game");
	}
}
