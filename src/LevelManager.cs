/*
 * Starts a level from the shared selection in GameConstants. It activates the chosen level object
 * and plays an intro cutscene for the chosen character, then timed Invoke calls swap the cutscene
 * for the playable object and place it at the level's starting point. Awake may overwrite the
 * selection in test mode, Start calls loadLevel, and loadLevel schedules startFade and startGame
 * by name. The objects it toggles belong to the GamePlayManager reference, so that reference and
 * the inspector arrays must be filled before Start runs. Levels 9 and 10 skip the cutscene and the
 * timers and place gpm.player at once.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// When true, Awake copies level and character below into GameConstants.activeLevel and
    /// activeCharacter, replacing any value already held there, so the scene runs with the
    /// inspector values.
    /// </summary>
    public bool testMode;
    /// <summary>
    /// Supplies mainCanvas, player, pizzaBike, carControls, bikeCanvas and the two cameras;
    /// loadLevel, startFade and startGame all dereference it, so it must be assigned.
    /// </summary>
    public GamePlayManager gpm;

    /// <summary>
    /// Indexed by activeLevel minus one, so level 9 uses element 8 and level 10 uses element 9. Ten
    /// entries are needed for every case in loadLevel to run without an IndexOutOfRangeException.
    /// </summary>
    public GameObject[] levels;
    /// <summary>
    /// Uses the same indexing as levels. Each element's transform supplies both position and
    /// rotation, so rotating a marker in the scene changes the starting heading of the car, bike or
    /// player placed there.
    /// </summary>
    public GameObject[] startingPoints;

    /// <summary>
    /// Intro cutscene shown for character 1. The Bike field below is shown for character 2, and
    /// each levelN pair follows that same rule in loadLevel and startGame.
    /// </summary>
    public GameObject level1cutScene;
    public GameObject level1cutSceneBike;
    public GameObject level1cutSceneEnd, level1cutSceneEndBike, level1cutSceneEnd2, level1cutSceneEndBike2;
    public GameObject level2cutScene;
    public GameObject level2cutSceneBike;
    public GameObject level2cutSceneEnd, level2cutSceneEndBike, level2cutSceneEnd2, level2cutSceneEndBike2;
    public GameObject level3cutScene;
    public GameObject level3cutSceneBike;
    public GameObject level3cutSceneEnd, level3cutSceneEndBike, level3cutSceneEnd2, level3cutSceneEndBike2, level3cutSceneEnd3, level3cutSceneEndBike3;
    public GameObject level4cutScene;
    public GameObject level4cutSceneBike;
    public GameObject level4cutSceneEnd, level4cutSceneEndBike;
    public GameObject level5cutScene;
    public GameObject level5cutSceneBike;
    public GameObject level5cutSceneEnd, level5cutSceneEndBike, level5cutSceneEnd2, level5cutSceneEndBike2;
    public GameObject level6cutScene;
    public GameObject level6cutSceneBike;
    public GameObject level6cutSceneEnd, level6cutSceneEndBike, level6cutSceneEnd2, level6cutSceneEndBike2, level6cutSceneEnd3, level6cutSceneEndBike3;
    public GameObject level7cutScene;
    public GameObject level7cutSceneBike;
    public GameObject level7cutSceneEnd, level7cutSceneEndBike, level7cutSceneEnd2, level7cutSceneEndBike2, level7cutSceneEnd3, level7cutSceneEndBike3, level7cutSceneEnd4, level7cutSceneEndBike4;
    public GameObject level8cutScene;
    public GameObject level8cutSceneBike;
    public GameObject level8cutSceneEnd, level8cutSceneEndBike, level8cutSceneEnd2, level8cutSceneEndBike2, level8cutSceneEnd3, level8cutSceneEndBike3, level8cutSceneEnd4, level8cutSceneEndBike4, level8cutSceneEnd5, level8cutSceneEndBike5;

    /// <summary>
    /// Read only by Awake, and only when testMode is set; otherwise these inspector values have no
    /// effect in this class.
    /// </summary>
    public int level = 1;
    public int character = 1;

    /// <summary>
    /// Awake runs before any Start in the scene, so the test override is already in GameConstants
    /// when Start calls loadLevel.
    /// </summary>
    void Awake()
    {
        if (testMode == true)
        {
            GameConstants.activeLevel = level;
            GameConstants.activeCharacter = character;
        }
    }

    /// <summary>
    /// loadLevel runs here once per scene load. Because loadLevel is public, calling it again
    /// schedules another set of timers on top of any still pending.
    /// </summary>
    void Start()
    {
        loadLevel();
    }

    /// <summary>
    /// Switches on GameConstants.activeLevel and activeCharacter. A level outside 1–10 matches no
    /// case, so nothing is activated or scheduled. In levels 1–8, a character other than 1 or 2
    /// still activates the level and schedules the timers, but it shows no cutscene and leaves
    /// mainCanvas as it was.
    /// </summary>
    public void loadLevel()
    {
        switch (GameConstants.activeLevel)
        {
            case 1:
                levels[0].SetActive(true);

                // The canvas is hidden only together with a cutscene, and startGame turns it back
                // on when it turns that cutscene off.
                if (GameConstants.activeCharacter == 1)
                {
                    gpm.mainCanvas.SetActive(false);
                    level1cutScene.SetActive(true);
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    gpm.mainCanvas.SetActive(false);
                    level1cutSceneBike.SetActive(true);
                }

                // Timeline example, with loadLevel at time 0: startFade runs at 3 s and queues
                // startGame for 4 s, and the next line queues it again for 4.2 s. startGame
                // therefore runs twice, and the second run sets the same objects active and resets
                // position and rotation to the starting point. Invoke finds methods by their
                // string name, so renaming startFade or startGame breaks these calls.
                Invoke("startFade", 3);
                Invoke("startGame", 3 + 1.2f);
                break;
            case 2:
                levels[1].SetActive(true);

                if (GameConstants.activeCharacter == 1)
                {
                    gpm.mainCanvas.SetActive(false);
                    level2cutScene.SetActive(true);
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    gpm.mainCanvas.SetActive(false);
                    level2cutSceneBike.SetActive(true);
                }

                Invoke("startFade", 3);
                Invoke("startGame", 3 + 1.2f);
                break;
            case 3:
                levels[2].SetActive(true);

                if (GameConstants.activeCharacter == 1)
                {
                    gpm.mainCanvas.SetActive(false);
                    level3cutScene.SetActive(true);
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    gpm.mainCanvas.SetActive(false);
                    level3cutSceneBike.SetActive(true);
                }
                Invoke("startFade", 3);
                Invoke("startGame", 3 + 1.2f);
                break;
            case 4:
                levels[3].SetActive(true);

                if (GameConstants.activeCharacter == 1)
                {
                    gpm.mainCanvas.SetActive(false);
                    level4cutScene.SetActive(true);
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    gpm.mainCanvas.SetActive(false);
                    level4cutSceneBike.SetActive(true);
                }
                Invoke("startFade", 3);
                Invoke("startGame", 3 + 1.2f);
                break;
            case 5:
                levels[4].SetActive(true);

                if (GameConstants.activeCharacter == 1)
                {
                    gpm.mainCanvas.SetActive(false);
                    level5cutScene.SetActive(true);
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    gpm.mainCanvas.SetActive(false);
                    level5cutSceneBike.SetActive(true);
                }
                Invoke("startFade", 3);
                Invoke("startGame", 3 + 1.2f);
                break;
            case 6:
                levels[5].SetActive(true);

                if (GameConstants.activeCharacter == 1)
                {
                    gpm.mainCanvas.SetActive(false);
                    level6cutScene.SetActive(true);
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    gpm.mainCanvas.SetActive(false);
                    level6cutSceneBike.SetActive(true);
                }
                Invoke("startFade", 3);
                Invoke("startGame", 3 + 1.2f);
                break;
            case 7:
                levels[6].SetActive(true);

                if (GameConstants.activeCharacter == 1)
                {
                    gpm.mainCanvas.SetActive(false);
                    level7cutScene.SetActive(true);
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    gpm.mainCanvas.SetActive(false);
                    level7cutSceneBike.SetActive(true);
                }
                Invoke("startFade", 3);
                Invoke("startGame", 3 + 1.2f);
                break;
            case 8:
                levels[7].SetActive(true);

                if (GameConstants.activeCharacter == 1)
                {
                    gpm.mainCanvas.SetActive(false);
                    level8cutScene.SetActive(true);
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    gpm.mainCanvas.SetActive(false);
                    level8cutSceneBike.SetActive(true);
                }
                Invoke("startFade", 3);
                Invoke("startGame", 3 + 1.2f);
                break;
            // Levels 9 and 10 have no cutscene and schedule no timers. The level object and
            // gpm.player placement happen at once for any activeCharacter value.
            case 9:
                levels[8].SetActive(true);

                // Only position and rotation are set. gpm.player is not activated here, so its
                // active state stays as it already is.
                gpm.player.transform.position = startingPoints[8].transform.position;
                gpm.player.transform.rotation = startingPoints[8].transform.rotation;
                break;
            case 10:
                levels[9].SetActive(true);

                gpm.player.transform.position = startingPoints[9].transform.position;
                gpm.player.transform.rotation = startingPoints[9].transform.rotation;
                break;
        }
    }

    /// <summary>
    /// Invoked 3 s after loadLevel for levels 1–8. It passes 1.5f to gpm.fadeIn, then queues
    /// startGame one second later, which is 4 s after loadLevel.
    /// </summary>
    public void startFade()
    {
        gpm.fadeIn(1.5f);

        Invoke("startGame", 1f);
    }

    /// <summary>
    /// Ends the intro for levels 1–8. It turns off the character's cutscene, turns on that
    /// character's object, UI and camera, then moves the object to startingPoints[activeLevel - 1].
    /// It relies on activeLevel and activeCharacter being unchanged since loadLevel; if either
    /// changes in between, a different cutscene is turned off and the one shown stays on.
    /// </summary>
    public void startGame()
    {
        switch (GameConstants.activeLevel)
        {
            case 1:

                if (GameConstants.activeCharacter == 1)
                {
                    level1cutScene.SetActive(false);
                    // On the character 1 path, player, carControls and mainCam are switched on.
                    // The bike objects are not touched, so they keep their current state.
                    gpm.player.SetActive(true);
                    gpm.mainCanvas.SetActive(true);
                    gpm.carControls.SetActive(true);
                    gpm.mainCam.SetActive(true);

                    // The object is activated before being moved. Position and rotation are copied
                    // from the marker on each call, including the second scheduled one, so any
                    // movement between the two calls is undone.
                    gpm.player.transform.position = startingPoints[0].transform.position;
                    gpm.player.transform.rotation = startingPoints[0].transform.rotation;
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    level1cutSceneBike.SetActive(false);
                    // The character 2 path mirrors character 1 with pizzaBike, bikeCanvas and
                    // bikeCam; mainCanvas is turned on for both characters. player, carControls
                    // and mainCam are not changed here.
                    gpm.pizzaBike.SetActive(true);
                    gpm.mainCanvas.SetActive(true);
                    gpm.bikeCanvas.SetActive(true);
                    gpm.bikeCam.SetActive(true);

                    // pizzaBike is placed using the same marker index as the car would be, so both
                    // characters share one starting point per level.
                    gpm.pizzaBike.transform.position = startingPoints[0].transform.position;
                    gpm.pizzaBike.transform.rotation = startingPoints[0].transform.rotation;
                }

                break;
            case 2:

                if (GameConstants.activeCharacter == 1)
                {
                    level2cutScene.SetActive(false);
                    gpm.player.SetActive(true);
                    gpm.mainCanvas.SetActive(true);
                    gpm.carControls.SetActive(true);
                    gpm.mainCam.SetActive(true);

                    gpm.player.transform.position = startingPoints[1].transform.position;
                    gpm.player.transform.rotation = startingPoints[1].transform.rotation;
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    level2cutSceneBike.SetActive(false);
                    gpm.pizzaBike.SetActive(true);
                    gpm.mainCanvas.SetActive(true);
                    gpm.bikeCanvas.SetActive(true);
                    gpm.bikeCam.SetActive(true);

                    gpm.pizzaBike.transform.position = startingPoints[1].transform.position;
                    gpm.pizzaBike.transform.rotation = startingPoints[1].transform.rotation;
                }

                break;
            case 3:

                if (GameConstants.activeCharacter == 1)
                {
                    level3cutScene.SetActive(false);
                    gpm.player.SetActive(true);
                    gpm.mainCanvas.SetActive(true);
                    gpm.carControls.SetActive(true);
                    gpm.mainCam.SetActive(true);

                    gpm.player.transform.position = startingPoints[2].transform.position;
                    gpm.player.transform.rotation = startingPoints[2].transform.rotation;
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    level3cutSceneBike.SetActive(false);
                    gpm.pizzaBike.SetActive(true);
                    gpm.mainCanvas.SetActive(true);
                    gpm.bikeCanvas.SetActive(true);
                    gpm.bikeCam.SetActive(true);

                    gpm.pizzaBike.transform.position = startingPoints[2].transform.position;
                    gpm.pizzaBike.transform.rotation = startingPoints[2].transform.rotation;
                }

                break;
            case 4:

                if (GameConstants.activeCharacter == 1)
                {
                    level4cutScene.SetActive(false);
                    gpm.player.SetActive(true);
                    gpm.mainCanvas.SetActive(true);
                    gpm.carControls.SetActive(true);
                    gpm.mainCam.SetActive(true);

                    gpm.player.transform.position = startingPoints[3].transform.position;
                    gpm.player.transform.rotation = startingPoints[3].transform.rotation;
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    level4cutSceneBike.SetActive(false);
                    gpm.pizzaBike.SetActive(true);
                    gpm.mainCanvas.SetActive(true);
                    gpm.bikeCanvas.SetActive(true);
                    gpm.bikeCam.SetActive(true);

                    gpm.pizzaBike.transform.position = startingPoints[3].transform.position;
                    gpm.pizzaBike.transform.rotation = startingPoints[3].transform.rotation;
                }

                break;
            case 5:

                if (GameConstants.activeCharacter == 1)
                {
                    level5cutScene.SetActive(false);
                    gpm.player.SetActive(true);
                    gpm.mainCanvas.SetActive(true);
                    gpm.carControls.SetActive(true);
                    gpm.mainCam.SetActive(true);

                    gpm.player.transform.position = startingPoints[4].transform.position;
                    gpm.player.transform.rotation = startingPoints[4].transform.rotation;
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    level5cutSceneBike.SetActive(false);
                    gpm.pizzaBike.SetActive(true);
                    gpm.mainCanvas.SetActive(true);
                    gpm.bikeCanvas.SetActive(true);
                    gpm.bikeCam.SetActive(true);

                    gpm.pizzaBike.transform.position = startingPoints[4].transform.position;
                    gpm.pizzaBike.transform.rotation = startingPoints[4].transform.rotation;
                }

                break;
            case 6:

                if (GameConstants.activeCharacter == 1)
                {
                    level6cutScene.SetActive(false);
                    gpm.player.SetActive(true);
                    gpm.mainCanvas.SetActive(true);
                    gpm.carControls.SetActive(true);
                    gpm.mainCam.SetActive(true);

                    gpm.player.transform.position = startingPoints[5].transform.position;
                    gpm.player.transform.rotation = startingPoints[5].transform.rotation;
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    level6cutSceneBike.SetActive(false);
                    gpm.pizzaBike.SetActive(true);
                    gpm.mainCanvas.SetActive(true);
                    gpm.bikeCanvas.SetActive(true);
                    gpm.bikeCam.SetActive(true);

                    gpm.pizzaBike.transform.position = startingPoints[5].transform.position;
                    gpm.pizzaBike.transform.rotation = startingPoints[5].transform.rotation;
                }

                break;
            case 7:

                if (GameConstants.activeCharacter == 1)
                {
                    level7cutScene.SetActive(false);
                    gpm.player.SetActive(true);
                    gpm.mainCanvas.SetActive(true);
                    gpm.carControls.SetActive(true);
                    gpm.mainCam.SetActive(true);

                    gpm.player.transform.position = startingPoints[6].transform.position;
                    gpm.player.transform.rotation = startingPoints[6].transform.rotation;
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    level7cutSceneBike.SetActive(false);
                    gpm.pizzaBike.SetActive(true);
                    gpm.mainCanvas.SetActive(true);
                    gpm.bikeCanvas.SetActive(true);
                    gpm.bikeCam.SetActive(true);

                    gpm.pizzaBike.transform.position = startingPoints[6].transform.position;
                    gpm.pizzaBike.transform.rotation = startingPoints[6].transform.rotation;
                }

                break;
            case 8:

                if (GameConstants.activeCharacter == 1)
                {
                    level8cutScene.SetActive(false);
                    gpm.player.SetActive(true);
                    gpm.mainCanvas.SetActive(true);
                    gpm.carControls.SetActive(true);
                    gpm.mainCam.SetActive(true);

                    gpm.player.transform.position = startingPoints[7].transform.position;
                    gpm.player.transform.rotation = startingPoints[7].transform.rotation;
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    level8cutSceneBike.SetActive(false);
                    gpm.pizzaBike.SetActive(true);
                    gpm.mainCanvas.SetActive(true);
                    gpm.bikeCanvas.SetActive(true);
                    gpm.bikeCam.SetActive(true);

                    gpm.pizzaBike.transform.position = startingPoints[7].transform.position;
                    gpm.pizzaBike.transform.rotation = startingPoints[7].transform.rotation;
                }

                break;
            // For levels 9 and 10 this only activates the level object again, which loadLevel
            // already did. loadLevel schedules no startGame call for these levels, so this branch
            // runs only when startGame is reached by another route.
            case 9:
                levels[8].SetActive(true);
                break;
            case 10:
                levels[9].SetActive(true);
                break;
        }
    }
}
