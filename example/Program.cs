// The start: dotnet run --project example -- LEVEL CHARACTER [fail]
// Builds the level scene, sets level and character through LevelManager's test mode, and plays the level as a player
// would, driving the vehicle into each stop in turn; prints, with the simulated time, what the player sees.
using System;
using System.Linq;
using UnityEngine;

int level = int.Parse(args[0]), character = int.Parse(args[1]);
// Any third argument other than "fail" plays the level to completion.
bool fail = args.Length > 2 && args[2] == "fail";
var scene = new Scene(level, character);
var gpm = scene.gpm;
var vehicle = scene.vehicle;
var collider = vehicle.GetComponent<Collider>();
// Prefixes the simulated time with two decimals, padded to six characters; for example, 1.5 s
// prints as "[  1.50s]".
void Say(string what) => Console.WriteLine($"[{Time.time,6:0.00}s] {what}");

// Holds each object's last reported active state, so that afterFrame prints only the changes.
var watched = scene.cutScenes.Values.Concat(scene.lm.levels).Concat(scene.stops)
	.Concat(new[] { vehicle, gpm.fadeScreen, gpm.radialProgressBar, gpm.dialogScript.gameObject, gpm.levelCompleteScreen, gpm.levelFailScreen })
	.ToDictionary(o => o, o => o.activeSelf);
string text = null;
var lookAt = gpm.arrow.GetComponent<MyLookAt>();
var facing = gpm.arrow.transform.forward;
var position = vehicle.transform.position;
int quarters = 0;
scene.afterFrame = () =>
{
	// Iterates over a copy, because the loop body writes to watched.
	foreach (var (gameObject, active) in watched.ToList().Where(w => w.Key.activeSelf != w.Value))
	{
		watched[gameObject] = !active;
		Say((active ? "hidden: " : "shown: ") + gameObject.name);
	}
	// Clearing text when the dialog hides makes the same line get printed again when it reappears.
	if (!gpm.dialogScript.gameObject.activeSelf)
		text = null;
	else if (gpm.dialogScript.dialogText.text != text)
		Say($"dialog: \"{text = gpm.dialogScript.dialogText.text}\"");
	if (vehicle.transform.position != position)
		Say($"{vehicle.name} at {position = vehicle.transform.position}");
	if (gpm.arrow.transform.forward != facing && gpm.arrow.transform.forward.magnitude > 0)
		Say($"arrow faces {lookAt.target.gameObject.name}, direction {facing = gpm.arrow.transform.forward}");
	// Reports the bar only when it crosses a quarter: a fillAmount of 0.6 gives (int)2.4 = 2,
	// which prints "bar 50%".
	if ((int)(gpm.loadingBar.fillAmount * 4) != quarters)
		Say($"bar {(quarters = (int)(gpm.loadingBar.fillAmount * 4)) * 25}%");
};

Say($"level {level}, {(character == 1 ? "car" : "pizza bike")}");
// Levels above 8 have no stops, so the run only watches one second of driving.
if (level > 8)
{
	scene.Run(1);
	Say($"free drive, {gpm.player.name} at {gpm.player.transform.position}");
	return 0;
}
scene.RunUntil(() => vehicle.activeSelf);
for (int i = 0; i < scene.stops.Length; i++)
{
	var stop = scene.stops[i];
	var destination = stop.GetComponent<DestinationPoint>();
	// The arrow pointing at this stop shows that the game has made it the current stop.
	scene.RunUntil(() => lookAt.target == stop.transform && vehicle.activeSelf);
	if (i == 0)
	{
		var traffic = new GameObject("trafficCar").AddComponent<Collider>();
		Say($"a traffic car, not tagged Player, stays in {stop.name} for 2 s");
		// done is never true, so this runs the full 2 s, which is 100 frames of 0.02 s.
		scene.RunUntil(() => false, () => destination.OnTriggerStay(traffic), 2);
		Say($"bar still at {gpm.loadingBar.fillAmount:0%}");
		Say($"{vehicle.name} drives into {stop.name} and leaves half-way");
		vehicle.transform.position = stop.transform.position;
		scene.RunUntil(() => gpm.loadingBar.fillAmount >= 0.5f, () => destination.OnTriggerStay(collider));
		// The vehicle leaves at half progress, and the next 0.1 s shows what leaving does to the
		// bar.
		destination.OnTriggerExit(collider);
		scene.Run(0.1f);
		if (fail)
		{
			Say($"{vehicle.name} fails the delivery at {stop.name}");
			destination.Fail();
			scene.Run(0.1f);
			// Skips the remaining stops, so the wait below ends on the fail flag, or after 30 s.
			break;
		}
	}
	Say($"{vehicle.name} drives into {stop.name}");
	scene.Deliver(stop);
}
scene.RunUntil(() => GameConstants.isLevelComplete || GameConstants.isLevelFail);
Say(GameConstants.isLevelComplete ? "Level complete" : GameConstants.isLevelFail ? "Level failed" : "The level did not end");
// Exits with 0 when the outcome matches the mode: a completed level without fail, or an incomplete
// one with fail.
return GameConstants.isLevelComplete != fail ? 0 : 1;
