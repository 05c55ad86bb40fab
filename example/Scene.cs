// The host's part, which Unity does from the game scene: builds the objects of a level scene and wires them as the
// inspector would, keeps the direction arrows on the vehicle, and reports the vehicle in a stop as the physics engine would.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
	public static readonly int[] stopCounts = { 2, 2, 3, 1, 2, 3, 4, 5 };
	public readonly GamePlayManager gpm;
	public readonly LevelManager lm;
	public readonly GameObject vehicle;
	public readonly GameObject[] stops;
	// LevelManager's cutscenes, by field name.
	public readonly Dictionary<string, GameObject> cutScenes = new Dictionary<string, GameObject>();
	// Called after each frame, for whoever watches the scene.
	public Action afterFrame = () => { };

	public Scene(int level, int character)
	{
		Engine.Reset();
		gpm = Add<GamePlayManager>("gamePlayManager");
		lm = Add<LevelManager>("levelManager");
		foreach (object script in new object[] { gpm, lm })
			foreach (var field in script.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject)))
			{
				var gameObject = Inactive(field.Name);
				field.SetValue(script, gameObject);
				if (script == lm)
					cutScenes[field.Name] = gameObject;
			}
		lm.gpm = gpm;
		lm.testMode = true;
		lm.level = level;
		lm.character = character;
		lm.levels = Enumerable.Range(1, 10).Select(i => Inactive("level" + i)).ToArray();
		lm.startingPoints = Enumerable.Range(0, 10).Select(i => Place(new GameObject("startingPoint" + (i + 1)), i + 1)).ToArray();
		gpm.lm = lm;
		gpm.mainCanvas.SetActive(true);
		gpm.player.name = "car";
		gpm.pizzaBike.name = "pizzaBike";
		foreach (var vehicle in new[] { gpm.player, gpm.pizzaBike })
		{
			vehicle.tag = "Player";
			vehicle.AddComponent<Collider>();
		}
		foreach (var arrow in new[] { gpm.arrow, gpm.arrowBike })
		{
			arrow.SetActive(true);
			arrow.AddComponent<MyLookAt>();
			arrow.AddComponent<DirectionArrowAnim>().Arrows = Enumerable.Range(1, 3).Select(i => Inactive(arrow.name + "Chevron" + i)).ToArray();
		}
		gpm.time = Add<Text>("time");
		gpm.loadingBar = Add<Image>("loadingBar");
		gpm.dialogScript = Add<DialogScript>("dialog");
		gpm.dialogScript.gpm = gpm;
		gpm.dialogScript.dialogText = Add<Text>("dialogText");
		gpm.dialogScript.gameObject.AddComponent<Animator>();
		vehicle = character == 1 ? gpm.player : gpm.pizzaBike;
		stops = Enumerable.Range(1, level <= 8 ? stopCounts[level - 1] : 0).Select(i => Place(Inactive("stop" + i), level, i)).ToArray();
		for (int i = 0; i < stops.Length; i++)
		{
			var stop = stops[i].AddComponent<DestinationPoint>();
			stop.gpm = gpm;
			stop.objHide = new GameObject(stops[i].name + "Customer");
			stop.nextDestination = i + 1 < stops.Length ? stops[i + 1] : null;
			stops[i].tag = i + 1 < stops.Length ? "Start" : "End";
		}
		stops.FirstOrDefault()?.SetActive(true);
	}

	// Runs frames until done (or for the given seconds at most), calling eachFrame before each; tells whether done.
	public bool RunUntil(Func<bool> done, Action eachFrame = null, float seconds = 30)
	{
		for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0 && !done(); frames--)
		{
			gpm.arrow.transform.position = gpm.arrowBike.transform.position = vehicle.transform.position;
			eachFrame?.Invoke();
			Engine.Step();
			afterFrame();
		}
		return done();
	}

	public void Run(float seconds) => RunUntil(() => false, null, seconds);

	// The vehicle drives into the stop and stays there until the stop takes the delivery; tells whether it did.
	public bool Deliver(GameObject stop)
	{
		vehicle.transform.position = stop.transform.position;
		var collider = vehicle.GetComponent<Collider>();
		return RunUntil(() => !stop.activeSelf, () => stop.GetComponent<DestinationPoint>().OnTriggerStay(collider));
	}

	static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	static GameObject Inactive(string name)
	{
		var gameObject = new GameObject(name);
		gameObject.SetActive(false);
		return gameObject;
	}

	static GameObject Place(GameObject gameObject, int area, int stop = 0)
	{
		gameObject.transform.position = new Vector3(area * 100 + stop * 30, 0, stop % 2 * 40);
		gameObject.transform.rotation = new Quaternion(0, MathF.Sin(area * 0.3f), 0, MathF.Cos(area * 0.3f));
		return gameObject;
	}
}
