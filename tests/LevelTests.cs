// The scripts share the static GameConstants and the engine's clock: the tests run one at a time.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
	[Fact]
	public void LevelStartByCarShowsTheCutsceneThenPlacesTheCar()
	{
		var scene = new Scene(1, 1);
		var gpm = scene.gpm;
		scene.Run(1);
		Assert.True(scene.lm.levels[0].activeSelf);
		Assert.True(scene.lm.level1cutScene.activeSelf);
		Assert.False(gpm.mainCanvas.activeSelf);
		scene.Run(2.1f);
		Assert.True(gpm.fadeScreen.activeSelf);
		scene.Run(1.2f);
		Assert.False(scene.lm.level1cutScene.activeSelf);
		Assert.Equal(scene.lm.startingPoints[0].transform.position, gpm.player.transform.position);
		Assert.Equal(scene.lm.startingPoints[0].transform.rotation, gpm.player.transform.rotation);
		Assert.True(gpm.player.activeSelf && gpm.mainCanvas.activeSelf && gpm.carControls.activeSelf && gpm.mainCam.activeSelf);
		Assert.False(gpm.pizzaBike.activeSelf);
	}
}
