/*
 * Turns a trigger volume into a delivery checkpoint. While the player stays inside, a shared
 * radial bar fills; once it is full, the screen fades and a cutscene plays. A point tagged "Start"
 * runs startDeliveryScene, which picks a cutscene from GameConstants.activeLevel, activeCharacter
 * and the objective flags and advances those flags; startFade and returnToGame then restore play
 * and activate nextDestination. A point tagged "End" runs endScene, and the Complete call that
 * follows its cutscene reports the level finished. Progress between points is carried only by the
 * static GameConstants flags.
 */
using UnityEngine;

public class DestinationPoint : MonoBehaviour {
	/// <summary>
	/// Scene manager through which every UI element, the player objects, the dialog and the
	/// cutscene holder lm are reached; it must be assigned before Start runs.
	/// </summary>
	public GamePlayManager gpm;
	/// <summary>
	/// Activated by returnToGame after an intermediate delivery; its own Start then retargets the
	/// guidance arrows to it.
	/// </summary>
	public GameObject nextDestination;
	/// <summary>
	/// Deactivated whenever startDeliveryScene or endScene starts a cutscene, and never reactivated
	/// by this class.
	/// </summary>
	public GameObject objHide;

	bool updateCheck;
	bool oneTimeCheck;
	/// <summary>
	/// Latch for Complete, so gpm.LevelComplete runs at most once per instance even if Complete is
	/// invoked again.
	/// </summary>
	bool onceChecked;
	/// <summary>
	/// Latch for the End branch of OnTriggerStay, so the fade and endScene are scheduled only once.
	/// </summary>
	bool endTimeCheck;
	// Use this for initialization
	void Start () {
		// Points both guidance arrows, car and bike, at this point. Start runs when the object is
		// first active, so a point enabled later through nextDestination takes over the arrows at
		// that moment.
		gpm.arrow.GetComponent<MyLookAt>().target = this.transform;
		gpm.arrowBike.GetComponent<MyLookAt>().target = this.transform;
	}

	/// <summary>
	/// Called on each physics step while a collider stays inside the trigger. Only the "Player" tag
	/// advances the bar, and this point's own tag chooses the branch.
	/// </summary>
	public void OnTriggerStay(Collider other)
	{
		if (this.gameObject.tag == "Start" && other.gameObject.tag == "Player") {
			gpm.radialProgressBar.SetActive (true);
			// Adds 0.1 per second of contact, so a full bar takes about 10 s. For example, with a
			// 0.02 s step each call adds 0.002, and 500 calls reach 1. The bar is shared with
			// every other point.
			gpm.loadingBar.fillAmount += Time.deltaTime * 0.1f;
			if (gpm.loadingBar.fillAmount >= 1) {
				gpm.fadeIn (1.5f);
				// The scene switch runs 1.3 s after the 1.5 s fade starts, so it happens before
				// the fade's duration has elapsed.
				Invoke ("startDeliveryScene", 1.3f);
				// Deactivating the point stops further trigger callbacks, so this branch does not
				// schedule the cutscene again.
				this.gameObject.SetActive (false);
			}
		}

		if (this.gameObject.tag == "End" && other.gameObject.tag == "Player") {
			gpm.radialProgressBar.SetActive (true);
			gpm.loadingBar.fillAmount += Time.deltaTime * 0.1f;
			// Because the bar stays at or above 1 after filling, the endTimeCheck latch together
			// with deactivation keeps endScene from being scheduled more than once.
			if (gpm.loadingBar.fillAmount >= 1 && !endTimeCheck) {
				endTimeCheck = true;
				gpm.fadeIn (1.5f);
				Invoke ("endScene", 1.3f);
				this.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Leaving the zone hides the bar and discards all progress, so the player must stay inside for
	/// the whole fill time without a break.
	/// </summary>
	public void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player") {
			gpm.radialProgressBar.SetActive (false);
			gpm.loadingBar.fillAmount = 0f;
		}
	}

	/// <summary>
	/// Scheduled 3.6 s after an intermediate cutscene begins. It fades again and calls returnToGame
	/// 1 s later.
	/// </summary>
	public void startFade(){
		gpm.fadeIn (1.5f);
		Invoke ("returnToGame", 1f);
	}

	/// <summary>
	/// Runs 1.3 s after a Start point fills. For levels 1, 2, 3, 5, 6, 7 and 8 it hides the driving
	/// UI and vehicle of the active character (1 uses player and carControls, 2 uses pizzaBike and
	/// bikeCanvas) and shows the matching cutscene object. It then resets the bar and schedules
	/// startFade after 3.6 s. The level blocks are separate ifs, but activeLevel matches at most
	/// one of them.
	/// </summary>
	public void startDeliveryScene()
	{
		if (GameConstants.activeLevel == 1) {
			if (GameConstants.activeCharacter == 1) {
				gpm.mainCanvas.SetActive (false);
				gpm.carControls.SetActive (false);
				gpm.player.SetActive (false);
				gpm.lm.level1cutSceneEnd.SetActive (true);
				objHide.SetActive (false);
			} else if(GameConstants.activeCharacter == 2){
				gpm.bikeCanvas.SetActive (false);
				gpm.mainCanvas.SetActive (false);
				gpm.pizzaBike.SetActive (false);
				gpm.lm.level1cutSceneEndBike.SetActive (true);
				objHide.SetActive (false);
			}
			// Runs even when activeCharacter is neither 1 nor 2; in that case no cutscene is
			// shown, but startFade is still scheduled.
			gpm.radialProgressBar.SetActive (false);
			gpm.loadingBar.fillAmount = 0f;
			Invoke ("startFade", 3.6f);
		}

		if (GameConstants.activeLevel == 2) {
			if (GameConstants.activeCharacter == 1) {
				gpm.mainCanvas.SetActive (false);
				gpm.carControls.SetActive (false);
				gpm.player.SetActive (false);
				gpm.lm.level2cutSceneEnd.SetActive (true);
				objHide.SetActive (false);
			} else if(GameConstants.activeCharacter == 2){
				gpm.bikeCanvas.SetActive (false);
				gpm.mainCanvas.SetActive (false);
				gpm.pizzaBike.SetActive (false);
				gpm.lm.level2cutSceneEndBike.SetActive (true);
				objHide.SetActive (false);
			}
			gpm.radialProgressBar.SetActive (false);
			gpm.loadingBar.fillAmount = 0f;
			Invoke ("startFade", 3.6f);
		}


		// Level 3 has two intermediate stops, told apart by firstObjectiveCleared. The first visit
		// plays level3cutSceneEnd and sets firstObjectiveCleared; the second plays the End2
		// variant and sets secondObjectiveCleared. Each flag is set after the cutscene is chosen,
		// so a call never reads its own update.
		if (GameConstants.activeLevel == 3) {
			if (GameConstants.firstObjectiveCleared) {
				if (GameConstants.activeCharacter == 1) {
					gpm.mainCanvas.SetActive (false);
					gpm.carControls.SetActive (false);
					gpm.player.SetActive (false);
					gpm.lm.level3cutSceneEnd2.SetActive (true);
					objHide.SetActive (false);
				} else if (GameConstants.activeCharacter == 2) {
					gpm.bikeCanvas.SetActive (false);
					gpm.mainCanvas.SetActive (false);
					gpm.pizzaBike.SetActive (false);
					gpm.lm.level3cutSceneEndBike2.SetActive (true);
					objHide.SetActive (false);
				}
				gpm.radialProgressBar.SetActive (false);
				gpm.loadingBar.fillAmount = 0f;
				Invoke ("startFade", 3.6f);
				GameConstants.secondObjectiveCleared = true;
			} else {

				if (GameConstants.activeCharacter == 1) {
					gpm.mainCanvas.SetActive (false);
					gpm.carControls.SetActive (false);
					gpm.player.SetActive (false);
					gpm.lm.level3cutSceneEnd.SetActive (true);
					objHide.SetActive (false);
				} else if (GameConstants.activeCharacter == 2) {
					gpm.bikeCanvas.SetActive (false);
					gpm.mainCanvas.SetActive (false);
					gpm.pizzaBike.SetActive (false);
					gpm.lm.level3cutSceneEndBike.SetActive (true);
					objHide.SetActive (false);
				}
				gpm.radialProgressBar.SetActive (false);
				gpm.loadingBar.fillAmount = 0f;
				Invoke ("startFade", 3.6f);
				GameConstants.firstObjectiveCleared = true;
			}
		}

		// Levels 1, 2 and 5 read and set no objective flag, so every call plays the same cutscene.
		if (GameConstants.activeLevel == 5) {
			if (GameConstants.activeCharacter == 1) {
				gpm.mainCanvas.SetActive (false);
				gpm.carControls.SetActive (false);
				gpm.player.SetActive (false);
				gpm.lm.level5cutSceneEnd.SetActive (true);
				objHide.SetActive (false);
			} else if(GameConstants.activeCharacter == 2){
				gpm.bikeCanvas.SetActive (false);
				gpm.mainCanvas.SetActive (false);
				gpm.pizzaBike.SetActive (false);
				gpm.lm.level5cutSceneEndBike.SetActive (true);
				objHide.SetActive (false);
			}
			gpm.radialProgressBar.SetActive (false);
			gpm.loadingBar.fillAmount = 0f;
			Invoke ("startFade", 3.6f);
		}

		// Same two-stage pattern as level 3, using the level 6 cutscenes.
		if (GameConstants.activeLevel == 6) {
			if (GameConstants.firstObjectiveCleared) {
				if (GameConstants.activeCharacter == 1) {
					gpm.mainCanvas.SetActive (false);
					gpm.carControls.SetActive (false);
					gpm.player.SetActive (false);
					gpm.lm.level6cutSceneEnd2.SetActive (true);
					objHide.SetActive (false);
				} else if (GameConstants.activeCharacter == 2) {
					gpm.bikeCanvas.SetActive (false);
					gpm.mainCanvas.SetActive (false);
					gpm.pizzaBike.SetActive (false);
					gpm.lm.level6cutSceneEndBike2.SetActive (true);
					objHide.SetActive (false);
				}
				gpm.radialProgressBar.SetActive (false);
				gpm.loadingBar.fillAmount = 0f;
				Invoke ("startFade", 3.6f);
				GameConstants.secondObjectiveCleared = true;
			} else {

				if (GameConstants.activeCharacter == 1) {
					gpm.mainCanvas.SetActive (false);
					gpm.carControls.SetActive (false);
					gpm.player.SetActive (false);
					gpm.lm.level6cutSceneEnd.SetActive (true);
					objHide.SetActive (false);
				} else if (GameConstants.activeCharacter == 2) {
					gpm.bikeCanvas.SetActive (false);
					gpm.mainCanvas.SetActive (false);
					gpm.pizzaBike.SetActive (false);
					gpm.lm.level6cutSceneEndBike.SetActive (true);
					objHide.SetActive (false);
				}
				gpm.radialProgressBar.SetActive (false);
				gpm.loadingBar.fillAmount = 0f;
				Invoke ("startFade", 3.6f);
				GameConstants.firstObjectiveCleared = true;
			}
		}

		// Three stages, checked from the latest flag down, so the chain advances first, second,
		// third, one call at a time. For example, after two earlier stops both flags are true, so
		// the third call plays the End3 cutscene and sets thirdObjectiveCleared.
		if (GameConstants.activeLevel == 7) {
			if (GameConstants.secondObjectiveCleared) {
				if (GameConstants.activeCharacter == 1) {
					gpm.mainCanvas.SetActive (false);
					gpm.carControls.SetActive (false);
					gpm.player.SetActive (false);
					gpm.lm.level7cutSceneEnd3.SetActive (true);
					objHide.SetActive (false);
				} else if (GameConstants.activeCharacter == 2) {
					gpm.bikeCanvas.SetActive (false);
					gpm.mainCanvas.SetActive (false);
					gpm.pizzaBike.SetActive (false);
					gpm.lm.level7cutSceneEndBike3.SetActive (true);
					objHide.SetActive (false);
				}
				gpm.radialProgressBar.SetActive (false);
				gpm.loadingBar.fillAmount = 0f;
				GameConstants.thirdObjectiveCleared = true;
				Invoke ("startFade", 3.6f);
			} else if(GameConstants.firstObjectiveCleared){
				if (GameConstants.activeCharacter == 1) {
					gpm.mainCanvas.SetActive (false);
					gpm.carControls.SetActive (false);
					gpm.player.SetActive (false);
					gpm.lm.level7cutSceneEnd2.SetActive (true);
					objHide.SetActive (false);
				} else if (GameConstants.activeCharacter == 2) {
					gpm.bikeCanvas.SetActive (false);
					gpm.mainCanvas.SetActive (false);
					gpm.pizzaBike.SetActive (false);
					gpm.lm.level7cutSceneEndBike2.SetActive (true);
					objHide.SetActive (false);
				}
				gpm.radialProgressBar.SetActive (false);
				gpm.loadingBar.fillAmount = 0f;
				Invoke ("startFade", 3.6f);
				GameConstants.secondObjectiveCleared = true;
			}else{
				if (GameConstants.activeCharacter == 1) {
					gpm.mainCanvas.SetActive (false);
					gpm.carControls.SetActive (false);
					gpm.player.SetActive (false);
					gpm.lm.level7cutSceneEnd.SetActive (true);
					objHide.SetActive (false);
				} else if (GameConstants.activeCharacter == 2) {
					gpm.bikeCanvas.SetActive (false);
					gpm.mainCanvas.SetActive (false);
					gpm.pizzaBike.SetActive (false);
					gpm.lm.level7cutSceneEndBike.SetActive (true);
					objHide.SetActive (false);
				}
				gpm.radialProgressBar.SetActive (false);
				gpm.loadingBar.fillAmount = 0f;
				Invoke ("startFade", 3.6f);
				GameConstants.firstObjectiveCleared = true;
			}
		}

		// Four stages. The last one, reached when thirdObjectiveCleared is already true, plays the
		// End4 cutscene and sets no further flag, so any later call repeats it.
		if (GameConstants.activeLevel == 8) {
			if (GameConstants.thirdObjectiveCleared) {
				if (GameConstants.activeCharacter == 1) {
					gpm.mainCanvas.SetActive (false);
					gpm.carControls.SetActive (false);
					gpm.player.SetActive (false);
					gpm.lm.level8cutSceneEnd4.SetActive (true);
					objHide.SetActive (false);
				} else if (GameConstants.activeCharacter == 2) {
					gpm.bikeCanvas.SetActive (false);
					gpm.mainCanvas.SetActive (false);
					gpm.pizzaBike.SetActive (false);
					gpm.lm.level8cutSceneEndBike4.SetActive (true);
					objHide.SetActive (false);
				}
				gpm.radialProgressBar.SetActive (false);
				gpm.loadingBar.fillAmount = 0f;
				Invoke ("startFade", 3.6f);
			} else if (GameConstants.secondObjectiveCleared) {
				if (GameConstants.activeCharacter == 1) {
					gpm.mainCanvas.SetActive (false);
					gpm.carControls.SetActive (false);
					gpm.player.SetActive (false);
					gpm.lm.level8cutSceneEnd3.SetActive (true);
					objHide.SetActive (false);
				} else if (GameConstants.activeCharacter == 2) {
					gpm.bikeCanvas.SetActive (false);
					gpm.mainCanvas.SetActive (false);
					gpm.pizzaBike.SetActive (false);
					gpm.lm.level8cutSceneEndBike3.SetActive (true);
					objHide.SetActive (false);
				}
				gpm.radialProgressBar.SetActive (false);
				gpm.loadingBar.fillAmount = 0f;
				GameConstants.thirdObjectiveCleared = true;
				Invoke ("startFade", 3.6f);
			} else if(GameConstants.firstObjectiveCleared){
				if (GameConstants.activeCharacter == 1) {
					gpm.mainCanvas.SetActive (false);
					gpm.carControls.SetActive (false);
					gpm.player.SetActive (false);
					gpm.lm.level8cutSceneEnd2.SetActive (true);
					objHide.SetActive (false);
				} else if (GameConstants.activeCharacter == 2) {
					gpm.bikeCanvas.SetActive (false);
					gpm.mainCanvas.SetActive (false);
					gpm.pizzaBike.SetActive (false);
					gpm.lm.level8cutSceneEndBike2.SetActive (true);
					objHide.SetActive (false);
				}
				gpm.radialProgressBar.SetActive (false);
				gpm.loadingBar.fillAmount = 0f;
				Invoke ("startFade", 3.6f);
				GameConstants.secondObjectiveCleared = true;
			}else{
				if (GameConstants.activeCharacter == 1) {
					gpm.mainCanvas.SetActive (false);
					gpm.carControls.SetActive (false);
					gpm.player.SetActive (false);
					gpm.lm.level8cutSceneEnd.SetActive (true);
					objHide.SetActive (false);
				} else if (GameConstants.activeCharacter == 2) {
					gpm.bikeCanvas.SetActive (false);
					gpm.mainCanvas.SetActive (false);
					gpm.pizzaBike.SetActive (false);
					gpm.lm.level8cutSceneEndBike.SetActive (true);
					objHide.SetActive (false);
				}
				gpm.radialProgressBar.SetActive (false);
				gpm.loadingBar.fillAmount = 0f;
				Invoke ("startFade", 3.6f);
				GameConstants.firstObjectiveCleared = true;
			}
		}
	}


	/// <summary>
	/// Runs 1.3 s after an End point fills. It hides the driving UI of the active character, shows
	/// the level's final cutscene, hides the bar and schedules Complete 3.6 s later. It reads no
	/// objective flags and, unlike startDeliveryScene, leaves loadingBar.fillAmount unchanged.
	/// </summary>
	public void endScene()
	{
		
		if (GameConstants.activeLevel == 1) {
			if (GameConstants.activeCharacter == 1) {
				gpm.mainCanvas.SetActive (false);
				gpm.carControls.SetActive (false);
				gpm.player.SetActive (false);
				gpm.lm.level1cutSceneEnd2.SetActive (true);
				objHide.SetActive (false);
			} else if (GameConstants.activeCharacter == 2) {
				gpm.mainCanvas.SetActive (false);
				gpm.bikeCanvas.SetActive (false);
				gpm.pizzaBike.SetActive (false);
				gpm.lm.level1cutSceneEndBike2.SetActive (true);
				objHide.SetActive (false);
			}
			gpm.radialProgressBar.SetActive (false);
			// Complete follows the final cutscene instead of startFade, so play is not resumed and
			// no nextDestination is activated.
			Invoke ("Complete", 3.6f);
		}

		if (GameConstants.activeLevel == 2) {
			if (GameConstants.activeCharacter == 1) {
				gpm.mainCanvas.SetActive (false);
				gpm.carControls.SetActive (false);
				gpm.player.SetActive (false);
				gpm.lm.level2cutSceneEnd2.SetActive (true);
				objHide.SetActive (false);
			} else if (GameConstants.activeCharacter == 2) {
				gpm.mainCanvas.SetActive (false);
				gpm.bikeCanvas.SetActive (false);
				gpm.pizzaBike.SetActive (false);
				gpm.lm.level2cutSceneEndBike2.SetActive (true);
				objHide.SetActive (false);
			}
			gpm.radialProgressBar.SetActive (false);
			Invoke ("Complete", 3.6f);
		}

		if (GameConstants.activeLevel == 3) {
			if (GameConstants.activeCharacter == 1) {
				gpm.mainCanvas.SetActive (false);
				gpm.carControls.SetActive (false);
				gpm.player.SetActive (false);
				gpm.lm.level3cutSceneEnd3.SetActive (true);
				objHide.SetActive (false);
			} else if (GameConstants.activeCharacter == 2) {
				gpm.mainCanvas.SetActive (false);
				gpm.bikeCanvas.SetActive (false);
				gpm.pizzaBike.SetActive (false);
				gpm.lm.level3cutSceneEndBike3.SetActive (true);
				objHide.SetActive (false);
			}
			gpm.radialProgressBar.SetActive (false);
			Invoke ("Complete", 3.6f);
		}

		if (GameConstants.activeLevel == 4) {
			if (GameConstants.activeCharacter == 1) {
				gpm.mainCanvas.SetActive (false);
				gpm.carControls.SetActive (false);
				gpm.player.SetActive (false);
				gpm.lm.level4cutSceneEnd.SetActive (true);
				objHide.SetActive (false);
			} else if (GameConstants.activeCharacter == 2) {
				gpm.mainCanvas.SetActive (false);
				gpm.bikeCanvas.SetActive (false);
				gpm.pizzaBike.SetActive (false);
				gpm.lm.level4cutSceneEndBike.SetActive (true);
				objHide.SetActive (false);
			}
			gpm.radialProgressBar.SetActive (false);
			Invoke ("Complete", 3.6f);
		}

		if (GameConstants.activeLevel == 5) {
			if (GameConstants.activeCharacter == 1) {
				gpm.mainCanvas.SetActive (false);
				gpm.carControls.SetActive (false);
				gpm.player.SetActive (false);
				gpm.lm.level5cutSceneEnd2.SetActive (true);
				objHide.SetActive (false);
			} else if (GameConstants.activeCharacter == 2) {
				gpm.mainCanvas.SetActive (false);
				gpm.bikeCanvas.SetActive (false);
				gpm.pizzaBike.SetActive (false);
				gpm.lm.level5cutSceneEndBike2.SetActive (true);
				objHide.SetActive (false);
			}
			gpm.radialProgressBar.SetActive (false);
			Invoke ("Complete", 3.6f);
		}

		if (GameConstants.activeLevel == 6) {
			if (GameConstants.activeCharacter == 1) {
				gpm.mainCanvas.SetActive (false);
				gpm.carControls.SetActive (false);
				gpm.player.SetActive (false);
				gpm.lm.level6cutSceneEnd3.SetActive (true);
				objHide.SetActive (false);
			} else if (GameConstants.activeCharacter == 2) {
				gpm.mainCanvas.SetActive (false);
				gpm.bikeCanvas.SetActive (false);
				gpm.pizzaBike.SetActive (false);
				gpm.lm.level6cutSceneEndBike3.SetActive (true);
				objHide.SetActive (false);
			}
			gpm.radialProgressBar.SetActive (false);
			Invoke ("Complete", 3.6f);
		}
		if (GameConstants.activeLevel == 6) {
			if (GameConstants.activeCharacter == 1) {
				gpm.mainCanvas.SetActive (false);
				gpm.carControls.SetActive (false);
				gpm.player.SetActive (false);
				gpm.lm.level6cutSceneEnd3.SetActive (true);
				objHide.SetActive (false);
			} else if (GameConstants.activeCharacter == 2) {
				gpm.mainCanvas.SetActive (false);
				gpm.bikeCanvas.SetActive (false);
				gpm.pizzaBike.SetActive (false);
				gpm.lm.level6cutSceneEndBike3.SetActive (true);
				objHide.SetActive (false);
			}
			gpm.radialProgressBar.SetActive (false);
			Invoke ("Complete", 3.6f);
		}
		if (GameConstants.activeLevel == 7) {
			if (GameConstants.activeCharacter == 1) {
				gpm.mainCanvas.SetActive (false);
				gpm.carControls.SetActive (false);
				gpm.player.SetActive (false);
				gpm.lm.level7cutSceneEnd4.SetActive (true);
				objHide.SetActive (false);
			} else if (GameConstants.activeCharacter == 2) {
				gpm.mainCanvas.SetActive (false);
				gpm.bikeCanvas.SetActive (false);
				gpm.pizzaBike.SetActive (false);
				gpm.lm.level7cutSceneEndBike4.SetActive (true);
				objHide.SetActive (false);
			}
			gpm.radialProgressBar.SetActive (false);
			Invoke ("Complete", 3.6f);
		}

		if (GameConstants.activeLevel == 8) {
			if (GameConstants.activeCharacter == 1) {
				gpm.mainCanvas.SetActive (false);
				gpm.carControls.SetActive (false);
				gpm.player.SetActive (false);
				gpm.lm.level8cutSceneEnd5.SetActive (true);
				objHide.SetActive (false);
			} else if (GameConstants.activeCharacter == 2) {
				gpm.mainCanvas.SetActive (false);
				gpm.bikeCanvas.SetActive (false);
				gpm.pizzaBike.SetActive (false);
				gpm.lm.level8cutSceneEndBike5.SetActive (true);
				objHide.SetActive (false);
			}
			gpm.radialProgressBar.SetActive (false);
			Invoke ("Complete", 3.6f);
		}

	}

	/// <summary>
	/// Invoked 1 s after startFade. Reactivates the next point and the active character's controls,
	/// then hides every intermediate cutscene object of that character, so it need not know which
	/// one played. The message depends on flags already advanced by startDeliveryScene: in level 3,
	/// after the first stop only firstObjectiveCleared is true, so the "Second Delivery" text
	/// shows.
	/// </summary>
	public void returnToGame()
	{
		// Enabling the next point runs its Start, which redirects both arrows to it.
		nextDestination.SetActive (true);
		if (GameConstants.activeCharacter == 1) {
			gpm.mainCanvas.SetActive (true);
			gpm.player.SetActive (true);
			gpm.carControls.SetActive (true);
			gpm.lm.level1cutSceneEnd.SetActive (false);
			gpm.lm.level2cutSceneEnd.SetActive (false);
			gpm.lm.level3cutSceneEnd.SetActive (false);
			gpm.lm.level3cutSceneEnd2.SetActive (false);
			gpm.lm.level5cutSceneEnd.SetActive (false);
			gpm.lm.level6cutSceneEnd.SetActive (false);
			gpm.lm.level6cutSceneEnd2.SetActive (false);
			gpm.lm.level7cutSceneEnd.SetActive (false);
			gpm.lm.level7cutSceneEnd2.SetActive (false);
			gpm.lm.level7cutSceneEnd3.SetActive (false);
			gpm.lm.level8cutSceneEnd.SetActive (false);
			gpm.lm.level8cutSceneEnd2.SetActive (false);
			gpm.lm.level8cutSceneEnd3.SetActive (false);
			gpm.lm.level8cutSceneEnd4.SetActive (false);
		} else if (GameConstants.activeCharacter == 2) {
			gpm.bikeCanvas.SetActive (true);
			gpm.mainCanvas.SetActive (true);
			gpm.pizzaBike.SetActive (true);
			gpm.lm.level1cutSceneEndBike.SetActive (false);
			gpm.lm.level2cutSceneEndBike.SetActive (false);
			gpm.lm.level3cutSceneEndBike.SetActive (false);
			gpm.lm.level3cutSceneEndBike2.SetActive (false);
			gpm.lm.level5cutSceneEndBike.SetActive (false);
			gpm.lm.level6cutSceneEndBike.SetActive (false);
			gpm.lm.level6cutSceneEndBike2.SetActive (false);
			gpm.lm.level7cutSceneEndBike.SetActive (false);
			gpm.lm.level7cutSceneEndBike2.SetActive (false);
			gpm.lm.level7cutSceneEndBike3.SetActive (false);
			gpm.lm.level8cutSceneEndBike.SetActive (false);
			gpm.lm.level8cutSceneEndBike2.SetActive (false);
			gpm.lm.level8cutSceneEndBike3.SetActive (false);
			gpm.lm.level8cutSceneEndBike4.SetActive (false);
		} 
		// Levels 1, 2 and 5 ignore the flags and always show the same follow-up message.
		if (GameConstants.activeLevel == 1) {
			gpm.dialogScript.scaleUp("Now Deliver the Second Delivery");
		}
		else if (GameConstants.activeLevel == 2) {
			gpm.dialogScript.scaleUp("Now Deliver the Second Delivery");
		}
		else if(GameConstants.activeLevel == 3)
		{
			if (GameConstants.secondObjectiveCleared) {
				gpm.dialogScript.scaleUp ("Now Deliver the Third Delivery");
			} else {
				gpm.dialogScript.scaleUp ("Now Deliver the Second Delivery");
			}
		}else if(GameConstants.activeLevel == 5)
		{
			gpm.dialogScript.scaleUp("Now Deliver the Second Delivery");
		}
		else if(GameConstants.activeLevel == 6)
		{
			if (GameConstants.secondObjectiveCleared) {
				gpm.dialogScript.scaleUp("Now Deliver the Second Delivery");
			}else if(GameConstants.firstObjectiveCleared)
			{
				gpm.dialogScript.scaleUp("Collect new Pizza Delivery from nearest Pizza Shop and Deliver it");
			}
		}
		else if(GameConstants.activeLevel == 6)
		{
			if (GameConstants.firstObjectiveCleared) {
				gpm.dialogScript.scaleUp("Collect new Pizza Delivery from nearest Pizza Shop and Deliver it");
			}
		}
		else if(GameConstants.activeLevel == 7)
		{
			if (GameConstants.secondObjectiveCleared) {
				gpm.dialogScript.scaleUp("Collect new Pizza Delivery from nearest Pizza Shop and Deliver it");
			}else if(GameConstants.firstObjectiveCleared)
			{
				gpm.dialogScript.scaleUp("Now Delivery the Second Delivery");
			}
		}
		else if(GameConstants.activeLevel == 8)
		{
			// Flags are checked from the latest down, matching the order in which
			// startDeliveryScene sets them.
			if (GameConstants.thirdObjectiveCleared) {
				gpm.dialogScript.scaleUp("Now Delivery the Fourth Delivery");
			}else if(GameConstants.secondObjectiveCleared)
			{
				gpm.dialogScript.scaleUp("Collect new Pizza Delivery from nearest Pizza Shop and Deliver it");
			}
			else if(GameConstants.firstObjectiveCleared)
			{
				gpm.dialogScript.scaleUp("Now Delivery the Second Delivery");
			}
		}
	}

	/// <summary>
	/// Re-enables the player, main canvas and main camera, then schedules itself again after 9 s,
	/// so once started it keeps repeating.
	/// </summary>
	public void Complete2()
	{
		gpm.player.SetActive (true);
		gpm.mainCanvas.SetActive (true);
		gpm.mainCam.SetActive (true);
		Invoke ("Complete2", 9f);
	}

	/// <summary>
	/// Final step of the End sequence. The first call hides the bar, shows the main canvas and
	/// calls gpm.LevelComplete; the onceChecked latch leaves later calls only printing the log
	/// line.
	/// </summary>
	public void Complete()
	{
		print ("DP Complete");
		if (!onceChecked) {
			gpm.radialProgressBar.SetActive (false);
			gpm.mainCanvas.SetActive (true);
			gpm.LevelComplete ();
			onceChecked = true;
		}
	}

	/// <summary>
	/// Forwards directly to gpm.GameOver, without touching the bar or any cutscene.
	/// </summary>
	public void Fail()
	{
		gpm.GameOver ();
	}
}
