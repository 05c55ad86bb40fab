/*
 * Keeps the references that a level's scripts share and records how the level ends. LevelComplete
 * and GameOver each set their GameConstants flag and show their screen. fadeIn shows the fade
 * screen for a set time.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour {

	public Text time;
	public GameObject mainCanvas, player, carControls, mainCam, pizzaBike, bikeCanvas, bikeCam, arrow, arrowBike, radialProgressBar;
	public Image loadingBar;
	public LevelManager lm;
	public DialogScript dialogScript;
	public GameObject fadeScreen, levelCompleteScreen, levelFailScreen;

	// A level scene begins: the flags of the last level are cleared.
	void Awake () {
		GameConstants.isLevelComplete = false;
		GameConstants.isLevelFail = false;
		GameConstants.firstObjectiveCleared = false;
		GameConstants.secondObjectiveCleared = false;
		GameConstants.thirdObjectiveCleared = false;
	}

	public void fadeIn(float duration)
	{
		fadeScreen.SetActive (true);
		// Calls fadeOut by name after duration seconds, so the fade screen hides itself; renaming
		// fadeOut would break this without a compile error.
		Invoke ("fadeOut", duration);
	}

	public void fadeOut()
	{
		fadeScreen.SetActive (false);
	}

	public void LevelComplete()
	{
		GameConstants.isLevelComplete = true;
		levelCompleteScreen.SetActive (true);
	}

	public void GameOver()
	{
		GameConstants.isLevelFail = true;
		levelFailScreen.SetActive (true);
	}
}
