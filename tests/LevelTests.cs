// The scripts share the static GameConstants and the engine's clock: the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
	// A level past its opening cutscene, the vehicle placed.
	static Scene Play(int level, int character)
	{
		var scene = new Scene(level, character);
		// RunUntil gives up after 1500 frames (30 s at 0.02 s a frame), so a level whose opening
		// never activates the vehicle fails here instead of running on.
		Assert.True(scene.RunUntil(() => scene.vehicle.activeSelf));
		return scene;
	}

	static string Printed(Action play)
	{
		var console = Console.Out;
		var output = new StringWriter();
		// The stub's print writes through Console, so swapping Console.Out captures what the
		// scripts print while play runs.
		Console.SetOut(output);
		play();
		Console.SetOut(console);
		return output.ToString();
	}

	[Fact]
	public void LevelStartByCarShowsTheCutsceneThenPlacesTheCar()
	{
		var scene = new Scene(1, 1);
		var gpm = scene.gpm;
		// Awake and Start run only from the first step on, so nothing happens until Run; after 1 s
		// (50 frames) the opening cutscene is up and the main canvas is hidden.
		scene.Run(1);
		Assert.True(scene.lm.levels[0].activeSelf);
		Assert.True(scene.lm.level1cutScene.activeSelf);
		Assert.False(gpm.mainCanvas.activeSelf);
		// 2.1 s more (105 frames) brings the clock to 3.1 s, when the fade screen is expected.
		scene.Run(2.1f);
		Assert.True(gpm.fadeScreen.activeSelf);
		// At 4.3 s the cutscene is over and the car sits on the starting point at index level
		// minus 1, here startingPoints[0], which Scene placed at (100, 0, 0).
		scene.Run(1.2f);
		Assert.False(scene.lm.level1cutScene.activeSelf);
		Assert.Equal(scene.lm.startingPoints[0].transform.position, gpm.player.transform.position);
		Assert.Equal(scene.lm.startingPoints[0].transform.rotation, gpm.player.transform.rotation);
		Assert.True(gpm.player.activeSelf && gpm.mainCanvas.activeSelf && gpm.carControls.activeSelf && gpm.mainCam.activeSelf);
		Assert.False(gpm.pizzaBike.activeSelf);
	}

	[Fact]
	public void LevelStartByBikePlacesTheBikeWithItsCanvasAndCamera()
	{
		var scene = new Scene(2, 2);
		var gpm = scene.gpm;
		scene.Run(1);
		Assert.True(scene.lm.level2cutSceneBike.activeSelf);
		Assert.False(scene.lm.level2cutScene.activeSelf);
		// Run(1) plus Run(3.3) reaches the same 4.3 s as the car test; the bike goes to
		// startingPoints[1] with its own canvas and camera, and the car's controls stay off.
		scene.Run(3.3f);
		Assert.False(scene.lm.level2cutSceneBike.activeSelf);
		Assert.Equal(scene.lm.startingPoints[1].transform.position, gpm.pizzaBike.transform.position);
		Assert.Equal(scene.lm.startingPoints[1].transform.rotation, gpm.pizzaBike.transform.rotation);
		Assert.True(gpm.pizzaBike.activeSelf && gpm.mainCanvas.activeSelf && gpm.bikeCanvas.activeSelf && gpm.bikeCam.activeSelf);
		Assert.False(gpm.player.activeSelf || gpm.carControls.activeSelf);
	}

	[Fact]
	public void FreeDriveLevelShowsTheLevelAndPlacesTheCar()
	{
		// Scene has stop counts only for levels 1 to 8, so level 10 gets no stops; within 0.1 s
		// (five frames) the car is already on startingPoints[9].
		var scene = new Scene(10, 1);
		scene.Run(0.1f);
		Assert.True(scene.lm.levels[9].activeSelf);
		Assert.Equal(scene.lm.startingPoints[9].transform.position, scene.gpm.player.transform.position);
		Assert.Equal(scene.lm.startingPoints[9].transform.rotation, scene.gpm.player.transform.rotation);
	}

	[Fact]
	public void TestModeSetsLevelAndCharacterAndOtherwiseTheGameDoes()
	{
		var scene = new Scene(5, 2);
		// The scripts read these only from their first step on, so values set after the
		// constructor but before Run are what they find; test mode must still replace them with
		// the scene's level 5 and character 2.
		GameConstants.activeLevel = 1;
		GameConstants.activeCharacter = 1;
		scene.Run(0.1f);
		Assert.Equal(5, GameConstants.activeLevel);
		Assert.Equal(2, GameConstants.activeCharacter);
		Assert.True(scene.lm.level5cutSceneBike.activeSelf);

		scene = new Scene(5, 2);
		// With test mode off, GameConstants decides: level 3's car cutscene plays although the
		// scene, stops included, was built for level 5.
		scene.lm.testMode = false;
		GameConstants.activeLevel = 3;
		GameConstants.activeCharacter = 1;
		scene.Run(0.1f);
		Assert.Equal(3, GameConstants.activeLevel);
		Assert.True(scene.lm.level3cutScene.activeSelf);
	}

	[Fact]
	public void DeliveryStopFillsInTenSecondsThenPlaysItsCutsceneAndLeadsToTheNextStop()
	{
		var scene = Play(1, 1);
		var gpm = scene.gpm;
		var stop = scene.stops[0];
		// Deliver calls OnTriggerStay once per frame before each step, so the 9.9 to 10.1 s window
		// means about 500 frames of filling.
		float start = Time.time;
		Assert.True(scene.Deliver(stop));
		Assert.InRange(Time.time - start, 9.9f, 10.1f);
		Assert.True(gpm.fadeScreen.activeSelf);
		// 1.4 s later the end cutscene is up, and the car, its controls, canvas, progress bar and
		// the stop's customer object are hidden, with the bar back at 0.
		scene.Run(1.4f);
		Assert.True(scene.lm.level1cutSceneEnd.activeSelf);
		Assert.False(gpm.player.activeSelf || gpm.carControls.activeSelf || gpm.mainCanvas.activeSelf || gpm.radialProgressBar.activeSelf);
		Assert.False(stop.GetComponent<DestinationPoint>().objHide.activeSelf);
		Assert.Equal(0, gpm.loadingBar.fillAmount);
		// Within 4.6 s more the next stop becomes active and play resumes with the second-delivery
		// dialog.
		Assert.True(scene.RunUntil(() => scene.stops[1].activeSelf, null, 4.6f));
		Assert.False(scene.lm.level1cutSceneEnd.activeSelf);
		Assert.True(gpm.player.activeSelf && gpm.carControls.activeSelf && gpm.mainCanvas.activeSelf);
		Assert.True(gpm.dialogScript.gameObject.activeSelf);
		Assert.Equal("Now Deliver the Second Delivery", gpm.dialogScript.dialogText.text);
	}

	[Fact]
	public void LastDeliveryPlaysTheFinalCutsceneAndCompletesTheLevel()
	{
		// Level 4 has a single stop, tagged End by Scene, so this delivery is the last.
		var scene = Play(4, 2);
		Assert.True(scene.Deliver(scene.stops[0]));
		scene.Run(1.4f);
		Assert.True(scene.lm.level4cutSceneEndBike.activeSelf);
		Assert.False(scene.gpm.pizzaBike.activeSelf || scene.gpm.bikeCanvas.activeSelf);
		// Completion is printed during the 3.6 s after the end cutscene has started.
		Assert.Contains("DP Complete", Printed(() => scene.Run(3.6f)));
		Assert.True(GameConstants.isLevelComplete);
		Assert.True(scene.gpm.levelCompleteScreen.activeSelf);
	}

	[Fact]
	public void FailShowsTheFailScreen()
	{
		var scene = Play(1, 1);
		// Fail is called directly, with no frame run, so the flags and the fail screen are set at
		// once.
		scene.stops[0].GetComponent<DestinationPoint>().Fail();
		Assert.True(GameConstants.isLevelFail);
		Assert.True(scene.gpm.levelFailScreen.activeSelf);
		Assert.False(GameConstants.isLevelComplete);
	}

	[Fact]
	public void ObjectiveDialogShowsTheObjectiveScalesDownHidesAndScalesUpAgain()
	{
		// Built without Play, so the dialog is checked from the start of the opening.
		var scene = new Scene(3, 1);
		var dialog = scene.gpm.dialogScript;
		var animator = dialog.GetComponent<Animator>();
		scene.Run(0.1f);
		Assert.Equal("Deliver Three Pizza Deliveries", dialog.dialogText.text);
		Assert.False(scene.gpm.time.gameObject.activeSelf);
		// At 7.1 s the timer text is shown and the animator's complete flag is set, while the
		// dialog is still up; it is gone by 8.3 s.
		scene.Run(7);
		Assert.True(scene.gpm.time.gameObject.activeSelf);
		Assert.True(animator.GetBool("complete"));
		Assert.True(dialog.gameObject.activeSelf);
		scene.Run(1.2f);
		Assert.False(dialog.gameObject.activeSelf);

		// Called outside any frame, scaleUp shows the text and clears complete at once; complete
		// is set again within 3.6 s.
		dialog.scaleUp("Now Deliver the Second Delivery");
		Assert.True(dialog.gameObject.activeSelf);
		Assert.Equal("Now Deliver the Second Delivery", dialog.dialogText.text);
		Assert.False(animator.GetBool("complete"));
		scene.Run(3.6f);
		Assert.True(animator.GetBool("complete"));
	}

	[Fact]
	public void ArrowsFaceTheActiveStopAndChevronsLightInTurn()
	{
		var scene = new Scene(1, 1);
		var chevrons = scene.gpm.arrow.GetComponent<DirectionArrowAnim>().Arrows;
		scene.Run(0.1f);
		// Chevrons are sampled at 0.1, 0.8, 1.5 and 2.2 s, 35 frames apart; exactly one is lit
		// each time, moving 0, 1, 2 and back to 0.
		foreach (int lit in new[] { 0, 1, 2, 0 })
		{
			Assert.Equal(Enumerable.Range(0, 3).Select(i => i == lit), chevrons.Select(c => c.activeSelf));
			scene.Run(0.7f);
		}
		Assert.True(scene.RunUntil(() => scene.vehicle.activeSelf));
		scene.Run(0.1f);
		// RunUntil moves both arrows onto the vehicle before each frame, so the arrow faces from
		// vehicle to stop: in level 1 from (100, 0, 0) to stop1 at (130, 0, 40), giving forward
		// (0.6, 0, 0.8).
		var toStop = scene.stops[0].transform.position - scene.vehicle.transform.position;
		Assert.Equal(toStop.normalized, scene.gpm.arrow.transform.forward);
		Assert.Same(scene.stops[0].transform, scene.gpm.arrowBike.GetComponent<MyLookAt>().target);

		Assert.True(scene.Deliver(scene.stops[0]));
		Assert.True(scene.RunUntil(() => scene.stops[1].activeSelf));
		scene.Run(0.1f);
		// Once stops[1] is active, the car arrow's target has moved on to it.
		Assert.Same(scene.stops[1].transform, scene.gpm.arrow.GetComponent<MyLookAt>().target);
	}

	[Fact]
	public void StopFillsOnlyForThePlayerAndEmptiesWhenLeft()
	{
		var scene = Play(1, 1);
		var stop = scene.stops[0].GetComponent<DestinationPoint>();
		// This collider's object keeps the default Untagged tag, while Scene tags the vehicle
		// Player; 1 s of it must neither fill the bar nor show the progress bar.
		var traffic = new GameObject("trafficCar").AddComponent<Collider>();
		scene.RunUntil(() => false, () => stop.OnTriggerStay(traffic), 1);
		Assert.Equal(0, scene.gpm.loadingBar.fillAmount);
		Assert.False(scene.gpm.radialProgressBar.activeSelf);

		var car = scene.vehicle.GetComponent<Collider>();
		// 250 frames with the car (5 s) fill the bar to about half, matching the 10 s delivery in
		// the test above.
		scene.RunUntil(() => false, () => stop.OnTriggerStay(car), 5);
		// Another collider leaving does not reset the fill.
		stop.OnTriggerExit(traffic);
		Assert.InRange(scene.gpm.loadingBar.fillAmount, 0.49f, 0.51f);
		Assert.True(scene.gpm.radialProgressBar.activeSelf);
		// The vehicle leaving empties the bar and hides the progress bar, but the stop stays
		// active.
		stop.OnTriggerExit(car);
		Assert.Equal(0, scene.gpm.loadingBar.fillAmount);
		Assert.False(scene.gpm.radialProgressBar.activeSelf);
		Assert.True(stop.gameObject.activeSelf);
	}

	[Fact]
	public void EndStopCompletesTheLevelOnce()
	{
		var scene = Play(4, 1);
		var stop = scene.stops[0].GetComponent<DestinationPoint>();
		var car = scene.vehicle.GetComponent<Collider>();
		string printed = Printed(() =>
		{
			Assert.True(scene.Deliver(stop.gameObject));
			// One more OnTriggerStay after the stop is done, then 5 s of frames, must not complete
			// the level a second time.
			stop.OnTriggerStay(car);
			scene.Run(5);
		});
		// Assert.Single with a predicate requires exactly one printed line to be DP Complete.
		Assert.Single(printed.Split('\n'), line => line.Trim() == "DP Complete");
		Assert.True(GameConstants.isLevelComplete);

		scene.gpm.levelCompleteScreen.SetActive(false);
		// A second Complete call leaves the hidden completion screen hidden.
		stop.Complete();
		Assert.False(scene.gpm.levelCompleteScreen.activeSelf);
	}

	[Theory]
	[InlineData(3, 1, "level3cutSceneEnd level3cutSceneEnd2 level3cutSceneEnd3",
		"Now Deliver the Second Delivery|Now Deliver the Third Delivery")]
	[InlineData(6, 1, "level6cutSceneEnd level6cutSceneEnd2 level6cutSceneEnd3",
		"Collect new Pizza Delivery from nearest Pizza Shop and Deliver it|Now Deliver the Second Delivery")]
	[InlineData(7, 2, "level7cutSceneEndBike level7cutSceneEndBike2 level7cutSceneEndBike3 level7cutSceneEndBike4",
		"Now Delivery the Second Delivery|Collect new Pizza Delivery from nearest Pizza Shop and Deliver it|Collect new Pizza Delivery from nearest Pizza Shop and Deliver it")]
	[InlineData(8, 2, "level8cutSceneEndBike level8cutSceneEndBike2 level8cutSceneEndBike3 level8cutSceneEndBike4 level8cutSceneEndBike5",
		"Now Delivery the Second Delivery|Collect new Pizza Delivery from nearest Pizza Shop and Deliver it|Now Delivery the Fourth Delivery|Now Delivery the Fourth Delivery")]
	public void ObjectiveChainShowsEachStopsOwnCutsceneAndMessageThenCompletes(int level, int character, string cutscenes, string messages)
	{
		var scene = Play(level, character);
		// cutScenes maps LevelManager's field names to the objects Scene put in them, so each name
		// here must be such a field; the data has one cutscene per stop and one message fewer.
		var shown = cutscenes.Split(' ').Select(name => scene.cutScenes[name]).ToArray();
		var said = messages.Split('|');
		for (int i = 0; i < scene.stops.Length; i++)
		{
			var stop = scene.stops[i];
			Assert.True(scene.RunUntil(() => stop.activeSelf && scene.vehicle.activeSelf));
			// The message found on reaching stop i is the one left by delivering stop i - 1, hence
			// said[i - 1].
			if (i > 0)
				Assert.Equal(said[i - 1], scene.gpm.dialogScript.dialogText.text);
			Assert.True(scene.Deliver(stop));
			scene.Run(1.4f);
			// 1.4 s after each delivery only the i-th cutscene is active; shown is compared by
			// reference.
			Assert.Equal(shown.Select(s => s == shown[i]), shown.Select(s => s.activeSelf));
		}
		// After the last stop, completion is expected within 30 s.
		Assert.True(scene.RunUntil(() => GameConstants.isLevelComplete));
	}
}
