/*
 * Checks the limits the game keeps: view clamps, the stage range for scores, the life cap and a
 * single game over, the end of the weapon index, spawns due at the same time, the air strike
 * cooldown, and stage buttons blocked by the exit dialog.
 */
using UnityEngine;
using Xunit;
using static Fresh;

// The rules the jobs rest on.
public class RuleTests
{
	[Fact]
	public void RotationHoldsYawWithin60AndPitchWithin50DownAnd30Up()
	{
		Stage();
		Transform view = Find("_Main Camera").transform;
		// Long touches reach the clamps. Yaw stops at 60 and at 300, which eulerAngles gives for
		// -60. Pitch stops at 50 down and at 330, that is 30 up.
		Do("touch 3000 0", "wait 3");
		Assert.Equal(60, view.eulerAngles.y, 1);
		Do("touch -6000 0", "wait 5");
		Assert.Equal(300, view.eulerAngles.y, 1);
		Do("touch 0 -1500", "wait 3");
		Assert.Equal(50, view.eulerAngles.x, 1);
		Do("touch 0 3000", "wait 5");
		Assert.Equal(330, view.eulerAngles.x, 1);
	}

	[Fact]
	public void ScoreIgnoresStagesOutside1To3()
	{
		Start();
		Server();
		Score.Init();
		// Stages 0 and 4 are dropped without storing anything; stage 3 is the top stage kept.
		Score.SetBestScore(0, 10);
		Score.SetBestScore(4, 10);
		Score.SetBestScore(3, 9);
		Assert.Equal(0, Score.GetBestScore(0));
		Assert.Equal(0, Score.GetBestScore(4));
		Assert.Equal(0, PlayerPrefs.GetInt("stage4"));
		Assert.Equal(9, Score.GetBestScore(3));
	}

	[Fact]
	public void LifeIsCappedAndGameOverRunsOnce()
	{
		Stage();
		Do("call Life Manager Demage 3");
		Assert.Equal(22, Find("HP").GetComponentsInChildren<UISprite>().Length);
		// 3 damage leaves 22 bars, and adding 10 stops at the full 25.
		LifeManager.AddHP(10);
		Assert.Equal(25, Find("HP").GetComponentsInChildren<UISprite>().Length);
		// A second hit after life is gone neither logs game over again nor sends the rank request
		// twice.
		Do("call Life Manager Demage 30", "call Life Manager Demage 5");
		Assert.Equal(1, Count("Game1 - GameOver"));
		Assert.Equal(1, Count("Send : http://game-api.example/api/Data/GetTopRankX.aspx"));
	}

	[Fact]
	public void GetWeaponPastTheEndGivesNull()
	{
		Stage();
		WeaponManager weapons = Find("GameManager").GetComponent<WeaponManager>();
		Assert.IsType<Bazooka>(weapons.GetWeapon(2));
		// Index 3 is one past the three weapons.
		Assert.Null(weapons.GetWeapon(3));
	}

	[Fact]
	public void FactoryEntriesDueTogetherSpawnTogether()
	{
		Game();
		Engine.LoadLevel(1);
		Factory factory = Find("Factory").GetComponent<Factory>();
		FactoryData[] datas = factory.datas;
		factory.datas = new[] { datas[0], datas[1], datas[2] };
		// The first two of three entries are made due at the same time; after 2.1 s both have
		// spawned and the third has not.
		datas[1].time = datas[0].time;
		Do("wait 2.1");
		Assert.NotNull(Find("Tank(Clone)"));
		Assert.NotNull(Find("Zeep(Clone)"));
		Assert.Null(Find("Air(Clone)"));
	}

	[Fact]
	public void BombingIgnoresGoWhileCoolingDown()
	{
		Stage();
		// The second Go comes 6 s into the cooldown and does nothing, so one strike gives one kill
		// and leaves the Zeep at 20 hp.
		Do("call Bombing Go", "wait 6", "call Bombing Go", "wait 3.1");
		Assert.Equal("1", Text("Label Kill"));
		Assert.Equal(20, Find("Zeep(Clone)").GetComponent<Enemy>().hp);
	}

	[Fact]
	public void StageButtonIsIgnoredWhileTheExitDialogIsOpen()
	{
		Game();
		// The stage click is ignored while the dialog is up, even after a second; once Cancel
		// closes it, the same click loads Game1 within 0.5 s.
		Do("call Panel Main OnClickStart", "key escape", "click Button Stage 1", "wait 1");
		Assert.Null(Find("Sprite Loading"));
		Assert.Equal("Main", Application.loadedLevelName);
		Do("click Button Cancel", "click Button Stage 1", "wait 0.5");
		Assert.Equal("Game1", Application.loadedLevelName);
	}
}
