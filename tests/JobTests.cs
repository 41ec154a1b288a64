/*
 * End-to-end checks of the game, one job per test. Each test opens the menu with Game or a level
 * with Stage, drives frames with Do steps such as click, call, key, touch, drag, press, release,
 * hit and wait in seconds, and then reads the scene by object name through Find, Text, Sprite and
 * Count. GameObject.Find skips inactive and destroyed objects, so Assert.Null here often means
 * that a panel was closed or that an object is gone.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Fresh;

// One test a job of the design, through the example's levels.
public class JobTests
{
	[Fact]
	public void MainMenuOpensWithBestScoresFromDeviceAndServer()
	{
		// The before step runs ahead of the menu. It stores 40 for stage2 on the server under this
		// device's id and runs a frame so that call completes. It then saves 12 for stage1 on the
		// device, so one best score comes from each source.
		Game(before: () =>
		{
			GameNetwork.SetData(SystemInfo.deviceUniqueIdentifier, "stage2", 40, null);
			Engine.Frame();
			PlayerPrefs.SetInt("stage1", 12);
		});
		Assert.NotNull(Find("Panel Main"));
		Assert.NotNull(Find("Sprite Facebook"));
		// The default setup shows no notice; the next test adds one through the config.
		Assert.Null(Find("Sprite Notice"));
		Assert.Equal(12, Score.GetBestScore(1));
		Assert.Equal(40, Score.GetBestScore(2));
		// The stage test waits 30 seconds, this banner time, for the banner to hide.
		Assert.Equal(30, Config.GetInt("AdMob", "bannerTime"));
	}

	[Fact]
	public void NoticeIsDownloadedCachedShownAndClosed()
	{
		string data = Start();
		Directory.CreateDirectory(Path.Combine(data, "news"));
		string image = Path.Combine(data, "news", "notice.png");
		File.WriteAllBytes(image, new byte[] { 1, 2, 3 });
		// This is Fresh.Config plus a notice url that points at the local image and a link to open
		// on click.
		string config = Fresh.Config + "url=file://" + image + "\nlink=http://news.test/\n";
		Game(config, data);
		UITexture notice = Find("Sprite Notice").GetComponent<UITexture>();
		Assert.True(notice.enabled);
		Assert.Equal("notice.png", notice.mainTexture.name);
		// The downloaded image is cached in the data folder under its own file name.
		Assert.True(File.Exists(Path.Combine(data, "notice.png")));
		Do("click Sprite Notice");
		Assert.Equal(1, Count("OpenURL: http://news.test/"));
		Do("call UI Root OnClickExit");
		Assert.NotNull(Find("Panel Main"));
		Assert.Null(Find("Sprite Notice"));

		// Once the source image is deleted, a second start can only show the notice from that
		// cached copy.
		File.Delete(image);
		Game(config, data);
		Assert.True(Find("Sprite Notice").GetComponent<UITexture>().enabled);
	}

	[Fact]
	public void MenuShowsStagesWithBestScoresAndGoesBack()
	{
		// Stage 3 gets a stored best of 7; a stage with no stored score shows 0.
		Game(before: () => PlayerPrefs.SetInt("stage3", 7));
		Do("call Panel Main OnClickStart");
		Assert.Null(Find("Panel Main"));
		Assert.Equal("7", Find("Button Stage 3").GetComponentInChildren<UILabel>().text);
		Assert.Equal("0", Find("Button Stage 1").GetComponentInChildren<UILabel>().text);
		Do("call Panel Stage OnClickBack");
		Assert.NotNull(Find("Panel Main"));
		Assert.Null(Find("Panel Stage"));
	}

	[Fact]
	public void StageButtonShowsLoadingAndLoadsItsStageHalfASecondLater()
	{
		Game();
		Do("call Panel Main OnClickStart", "click Button Stage 2");
		Assert.NotNull(Find("Sprite Loading"));
		// The level is still Main at 0.4 s and Game2 by 0.5 s, so the load comes between 0.4 and
		// 0.5 seconds after the click.
		Do("wait 0.4");
		Assert.Equal("Main", Application.loadedLevelName);
		Do("wait 0.1");
		Assert.Equal("Game2", Application.loadedLevelName);
		Assert.NotNull(Find("Panel Game"));
	}

	[Fact]
	public void ExitDialogOpensClosesAndQuitsInMenuAndStage()
	{
		Game();
		Do("key escape");
		Assert.NotNull(Find("UI Exit"));
		Do("click Button Cancel");
		Assert.Null(Find("UI Exit"));
		// With the dialog closed, the first escape opens it again and the second one quits.
		Do("key escape", "key escape");
		Assert.True(Engine.quit);

		Stage();
		// Inside a level the same dialog opens, and OK quits.
		Do("key escape", "click Button OK");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void FacebookButtonOpensThePage()
	{
		Game();
		Do("click Sprite Facebook");
		Assert.Equal(1, Count("OpenURL: http://www.facebook.com/examplegame"));
	}

	[Fact]
	public void StageOpensReadyToPlay()
	{
		Stage();
		Assert.Equal("Game1", Application.loadedLevelName);
		Assert.NotNull(Find("Panel Game"));
		Assert.Null(Find("Panel Result"));
		Assert.Null(Find("Sprite GaemOver"));
		// The view starts at a field of view of 60, the zoomed-out state, so only Zoom In is on
		// offer.
		Assert.Equal(60, Find("_Main Camera").camera.fieldOfView);
		Assert.NotNull(Find("Button Zoom In"));
		Assert.Null(Find("Button Zoom Out"));
		// The rifle, Gun, is the starting weapon, and the launcher is not yet out.
		Assert.NotNull(Find("Gun"));
		Assert.Null(Find("Launcher"));
		// These are the starting rounds of weapons 0, 1 and 2.
		Assert.Equal(new[] { "999", "10", "5" }, new[] { Text("Label Count 0"), Text("Label Count 1"), Text("Label Count 2") });
		// 25 HP sprites make a full life bar.
		Assert.Equal(25, Find("HP").GetComponentsInChildren<UISprite>().Length);
		Assert.Equal("0", Text("Label Kill"));
		string time = Text("Label time");
		Do("wait 0.1");
		Assert.NotEqual(time, Text("Label time"));
		Assert.Equal(1, Count("NGAdmob: Show banner"));
		string count = null;
		// The count is read from the first row of the play log answer, which arrives during the
		// long wait. By the end of that wait the banner has been hidden once.
		GameNetwork.PlayLog(SystemInfo.deviceUniqueIdentifier, text => count = new NGJson(text).GetData(0, "count"));
		Do("wait 30");
		Assert.Equal("2", count);
		Assert.Equal(1, Count("NGAdmob: Hide banner"));
	}

	[Fact]
	public void TouchAndDragTurnTheViewAndZoomNarrowsIt()
	{
		Stage();
		Transform view = Find("_Main Camera").transform;
		// A touch at x 640 held for a second turns the view 30 degrees right. The drag by -50, -20
		// undoes that yaw and tilts the view 12 degrees down.
		Do("touch 640 0", "wait 1");
		Assert.Equal(30, view.eulerAngles.y, 1);
		Do("drag Drag Area -50 -20");
		Assert.Equal(0, view.eulerAngles.y, 1);
		Assert.Equal(12, view.eulerAngles.x, 1);
		Do("call UI Root ZoomIn");
		// Zoomed in to a field of view of 20, the same touch turns only 7.5 degrees, a quarter of
		// the earlier 30.
		Assert.Equal(20, view.camera.fieldOfView);
		Do("touch 640 0", "wait 1");
		Assert.Equal(7.5f, view.eulerAngles.y, 1);
		Do("call UI Root ZoomOut");
		Assert.Equal(60, view.camera.fieldOfView);
	}

	[Fact]
	public void WeaponsFireAlongTheViewSpendRoundsAndFallBackToTheRifle()
	{
		Stage();
		// Two rifle shots, one from the space key and one from OnFire, start at different x and
		// fly along the view. They spend 2 of the 999 rounds.
		Do("touch 640 0", "wait 1", "key space", "call GameManager OnFire");
		GameObject[] shots = Engine.Roots().Where(go => go.name == "Rifle Shot(Clone)").ToArray();
		Assert.Equal(2, shots.Length);
		Assert.NotEqual(shots[0].transform.position.x, shots[1].transform.position.x, 2);
		Vector3 velocity = shots[0].rigidbody.velocity.normalized;
		Assert.Equal(0, (velocity - Find("_Main Camera").transform.forward).magnitude, 2);
		Assert.Equal("997", Text("Label Count 0"));

		// Holding Fire 1 swaps the rifle for the launcher, which spends a round (10 to 9) within
		// half a second and shows a reload on the partly filled sprite. By the release 1.1 s after
		// the press the count is 8.
		Do("press Button Fire 1", "wait 0.5");
		Assert.Null(Find("Gun"));
		Assert.Equal("9", Text("Label Count 1"));
		Assert.True(Sprite("Sprite Reload 1").fillAmount < 1);
		Do("wait 0.6", "release Button Fire 1");
		Assert.Equal("8", Text("Label Count 1"));
		Do("press Button Fire 1", "release Button Fire 1");
		// A quick press and release right after that leaves the button's bar partly filled.
		Assert.True(Find("Button Fire 1").GetComponent<FireControl>().bar.fillAmount < 1);

		// One bazooka shot takes the rounds from 5 to 4, and within 2.1 s a new rocket sits two
		// levels under Bazooka.
		Do("press Button Fire 2", "release Button Fire 2", "wait 2.1");
		Assert.Equal("4", Text("Label Count 2"));
		Assert.Equal("Rocket(Clone)", Find("Bazooka").transform.GetChild(0).GetChild(0).name);
		// Left with one round, the bazooka stays 0.9 s after its last shot and is gone by 1.1 s,
		// when the rifle is back.
		Find("Bazooka").GetComponent<Bazooka>().bulletCount = 1;
		Do("press Button Fire 2", "release Button Fire 2", "wait 0.9");
		Assert.NotNull(Find("Bazooka"));
		Do("wait 0.2");
		Assert.Null(Find("Bazooka"));
		Assert.NotNull(Find("Gun"));
	}

	[Fact]
	public void EnemiesSpawnFollowTheWaypointsAttackAndCostLifeGettingThrough()
	{
		Stage();
		// By 2 s a tank has spawned under the Enemy object. After it meets the Attack Area it
		// moves more than 10 units in 3.1 s and then stands still for a second. Within 2 s more it
		// fires a shot and moves again.
		Do("wait 2");
		Transform tank = Find("Tank(Clone)").transform;
		Assert.Equal("Enemy", tank.parent.name);
		Vector3 start = tank.position;
		Do("hit Tank(Clone), Attack Area", "wait 3.1");
		Vector3 stopped = tank.position;
		Assert.True((stopped - start).magnitude > 10);
		Do("wait 1");
		Assert.Equal(stopped, tank.position);
		Do("wait 2");
		Assert.NotNull(Find("Enemy Shot(Clone)"));
		Assert.NotEqual(stopped, tank.position);

		Do("wait 2");
		// With attackRatio 0, the air unit's attack comes out as a Flame and a shot whose collider
		// is off. Ten seconds later the unit has passed and 5 of the 25 HP bars are gone.
		Find("Air(Clone)").GetComponent<Enemy>().attackRatio = 0;
		Do("hit Air(Clone), Attack Area");
		Assert.NotNull(Find("Flame"));
		Assert.Contains(Engine.Roots(), go => go.name == "Enemy Shot(Clone)" && !go.GetComponent<Collider>().enabled);
		Do("wait 10");
		Assert.Null(Find("Air(Clone)"));
		Assert.Equal(20, Find("HP").GetComponentsInChildren<UISprite>().Length);
	}

	[Fact]
	public void ShotsKillEnemiesAndCountThemByType()
	{
		Stage();
		// A rifle hit takes the tank from 30 to 25 hp, shown as a 25/30 fill on the bar clone, and
		// the bar moves over the next 0.2 s.
		Do("wait 2", "key space", "hit Rifle Shot(Clone), Tank(Clone)");
		Assert.Equal(25, Find("Tank(Clone)").GetComponent<Enemy>().hp);
		Assert.NotNull(Find("Hit Effect(Clone)"));
		Transform bar = Find("Sprite HP Back(Clone)").transform;
		Assert.Equal(25f / 30, bar.GetChild(0).GetComponent<UISprite>().fillAmount, 3);
		Vector3 barAt = bar.localPosition;
		Do("wait 0.2");
		Assert.NotEqual(barAt, bar.localPosition);
		// The launcher hits leave the tank at 10 hp.
		Do("press Button Fire 1", "release Button Fire 1", "wait 0.2", "hit Launcher Shot(Clone), Terrain", "hit Launcher Shot(Clone), Tank(Clone)");
		Assert.Equal(10, Find("Tank(Clone)").GetComponent<Enemy>().hp);

		// The rocket kills the tank, which brings a boom effect, one kill in total and one in the
		// tank count. The tank and its HP bar are removed 2.1 s later.
		Do("press Button Fire 2", "release Button Fire 2", "wait 0.2", "hit Rocket(Clone), Tank(Clone)");
		Assert.NotNull(Find("Boom Effect(Clone)"));
		Assert.Equal("1", Text("Label Kill"));
		// GetKillPoint is read only while the result panel is closed; otherwise null is compared
		// and the check fails.
		Assert.Equal("1", Find("Panel Result") == null ? GUIManager.GetKillPoint().lbTank.text : null);
		Do("wait 2.1");
		Assert.Null(Find("Tank(Clone)"));
		Assert.Null(Find("Sprite HP Back(Clone)"));

		// A Zeep hitting the barrel removes the barrel.
		Do("wait 2", "hit Zeep(Clone), Barrel");
		Assert.Null(Find("Barrel"));
	}

	[Fact]
	public void EnemyShotsCostLifeUntilGameOverWhichSavesAndRanksTheScore()
	{
		Stage();
		Do("wait 6");
		// With attackRatio 100, the air unit's shot hits the Life Manager, which costs one bar and
		// puts a hit effect at (0, 1, 3).
		Find("Air(Clone)").GetComponent<Enemy>().attackRatio = 100;
		Do("hit Air(Clone), Attack Area", "hit Enemy Shot(Clone), Life Manager");
		Assert.Equal(24, Find("HP").GetComponentsInChildren<UISprite>().Length);
		Assert.Equal(new Vector3(0, 1, 3), Find("Hit Effect(Clone)").transform.position);
		Do("wait 0.1");
		// The Demage sprite shows the hit and then fades. A second hit late in the fade leaves its
		// alpha between 0.01 and 0.3 a tenth of a second later.
		Assert.True(Sprite("Sprite Demage").alpha > 0);
		Do("wait 0.7", "call Life Manager Demage 1", "wait 0.1");
		Assert.InRange(Sprite("Sprite Demage").alpha, 0.01f, 0.3f);

		// The air strike earns 3 kills, then 30 damage ends the game. The game over sprite shows,
		// one interstitial is shown, and 3 is saved as the stage 1 best, which the result panel
		// lists with rank 1.
		Do("call Bombing Go", "wait 3.1", "call Life Manager Demage 30", "wait 0.6");
		Assert.NotNull(Find("Sprite GaemOver"));
		Assert.Null(Find("Panel Game"));
		Assert.Equal(1, Count("NGAdmob: DisplayInterstitial"));
		Assert.Equal(3, PlayerPrefs.GetInt("stage1"));
		Do("call UI Root OnClickGameOverOK");
		Assert.Equal(new[] { "3", "3", "1", "3" }, new[] { Text("Label Total"), Text("Label Best"), Text("Label Rank"), Text("Label World") });
	}

	[Fact]
	public void SuppliesFallAndGiveRoundsOrLifeWhenShot()
	{
		Stage();
		GameManager manager = Find("GameManager").GetComponent<GameManager>();
		GameObject[] supplies = manager.supplies;
		// Only bullet supplies drop from here on.
		manager.supplies = new[] { supplies[0] };
		// No supply comes within 5.1 s of a restart, but one has come 5 s after that, and it
		// falls.
		Do("wait 5", "call GameManager Restart", "wait 5.1");
		Assert.Null(Find("Supply Bullet(Clone)"));
		Do("wait 5");
		float height = Find("Supply Bullet(Clone)").transform.position.y;
		Do("wait 0.5");
		Assert.True(Find("Supply Bullet(Clone)").transform.position.y < height);
		// Shooting a bullet supply adds 5 rounds to weapon 2, shows +5 and removes the supply.
		Do("key space", "hit Rifle Shot(Clone), Supply Bullet(Clone)");
		Assert.Equal("10", Text("Label Count 2"));
		Assert.Equal("+5", Text("Label Supply Text(Clone)"));
		Assert.Null(Find("Supply Bullet(Clone)"));

		manager.supplies = new[] { supplies[1] };
		// After 10 damage, an HP supply adds 5 bars when it is shot; one left to fall onto the
		// terrain is removed.
		Do("call Life Manager Demage 10", "wait 10", "key space");
		int bars = Find("HP").GetComponentsInChildren<UISprite>().Length;
		Do("hit Rifle Shot(Clone), Supply HP(Clone)");
		Assert.Equal(bars + 5, Find("HP").GetComponentsInChildren<UISprite>().Length);
		Do("wait 10", "hit Supply HP(Clone), Terrain");
		Assert.Null(Find("Supply HP(Clone)"));
	}

	[Fact]
	public void AirStrikeBombsClearsTheFieldAndCoolsDown()
	{
		Stage();
		Do("wait 6", "call Bombing Go");
		// Go starts the F14 fly animation and dims the support button to red 0.8.
		Assert.True(Find("F14 1").GetComponent<Animator>().GetBool("fly"));
		Assert.Equal(0.8f, Sprite("Sprite Support").color.r, 3);
		Do("wait 0.6");
		// Bombs land by 0.6 s. The two rifle shots add one kill, and the bombing adds two more by
		// 1.7 s later while the cooldown fill drains.
		Assert.NotNull(Find("Bomb Effect(Clone)"));
		Do("wait 0.8", "key space", "hit Rifle Shot(Clone), Air(Clone)", "key space", "hit Rifle Shot(Clone), Air(Clone)");
		Assert.Equal("1", Text("Label Kill"));
		Do("wait 1.7");
		Assert.True(Find("Bomb Sound").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("3", Text("Label Kill"));
		Assert.True(Sprite("Sprite Support Cooltime").fillAmount < 0.9f);
		// About 20 s after Go the planes stop flying, the button is back to full colour and Go
		// works again.
		Do("wait 17");
		Assert.False(Find("F14 1").GetComponent<Animator>().GetBool("fly"));
		Assert.Equal(1f, Sprite("Sprite Support").color.r);
		Do("call Bombing Go");
		Assert.True(Find("F14 1").GetComponent<Animator>().GetBool("fly"));
	}

	[Fact]
	public void PauseResumeRestartAndLeaveTheStage()
	{
		Stage();
		UILabel timer = Find("Label time").GetComponent<UILabel>();
		// Pause freezes the timer label; Resume brings back the game panel and the running clock.
		Do("call UI Root OnClickPause");
		Assert.NotNull(Find("Panel Pause"));
		string time = timer.text;
		Do("wait 1");
		Assert.Equal(time, timer.text);
		Do("call UI Root Resume", "wait 1");
		Assert.NotNull(Find("Panel Game"));
		Assert.NotEqual(time, timer.text);
		// Restart reloads Game1 with the clock counting from zero.
		Do("call UI Root Restart");
		Assert.Equal("Game1", Application.loadedLevelName);
		Do("wait 0.1");
		Assert.StartsWith("00:00.", Text("Label time"));
		// Deleting config.ini first shows that the trip back to the stage panel in Main works
		// without it.
		File.Delete(Path.Combine(Engine.dataPath, "config.ini"));
		Do("call UI Root OnClickStage");
		Assert.Equal("Main", Application.loadedLevelName);
		Do("wait 0.1");
		Assert.NotNull(Find("Panel Stage"));
		Assert.Null(Find("Panel Main"));
		// GoMain from stage 3 returns to level 0.
		Stage(3);
		Do("call UI Root GoMain");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void EffectsCamerasAndTheRestRun()
	{
		Stage();
		Transform player = Find("_Main Camera").transform;
		Transform follow = Find("Follow Camera").transform;
		// The follow camera keeps its offset from the player after the player moves.
		Vector3 offset = player.position - follow.position;
		player.position += new Vector3(3, 0, 1);
		Do("wait 0.1");
		Assert.Equal(offset, player.position - follow.position);

		Transform orbit = Find("Orbit Camera").transform;
		Vector3 target = Find("Life Manager").transform.position;
		// The orbit camera starts 15 units from the Life Manager and is at 20 a second after
		// ChangeDistance; a drag then turns its yaw.
		Assert.Equal(15, (orbit.position - target).magnitude, 1);
		Do("call Orbit Camera ChangeDistance 20", "wait 1");
		Assert.Equal(20, (orbit.position - target).magnitude, 1);
		float yaw = orbit.eulerAngles.y;
		Do("call Orbit Camera DragStart 0,0", "call Orbit Camera Drag 100,0");
		Assert.NotEqual(yaw, orbit.eulerAngles.y, 1);

		// A hit effect on the terrain is gone after about a second.
		Do("key space", "hit Rifle Shot(Clone), Terrain");
		Assert.NotNull(Find("Hit Effect(Clone)"));
		Do("wait 1.1");
		Assert.Null(Find("Hit Effect(Clone)"));
		// The loop runs up to 150 frames until a Bullet appears, then one more frame before its
		// speed of 2.5 is read.
		for (int i = 0; i < 150 && Find("Bullet(Clone)") == null; ++i)
		{
			Engine.Frame();
		}
		Engine.Frame();
		Assert.Equal(2.5f, Find("Bullet(Clone)").rigidbody.velocity.magnitude, 2);
		// The arrow sprite animates, the wind sound starts within 4 s and some GUI label shows
		// more than 40.
		string arrow = Sprite("Sprite Arrow").spriteName;
		Do("wait 0.1");
		Assert.NotEqual(arrow, Sprite("Sprite Arrow").spriteName);
		Do("wait 4");
		Assert.True(Find("Wind").GetComponent<AudioSource>().isPlaying);
		Assert.Contains(Engine.guiLabels, label => int.Parse(label) > 40);

		// With isPlaying off, WP_1 draws a gizmo line to the next waypoint. Its show flag passes
		// on to WP_2, and the waypoint's renderer stays off.
		Application.isPlaying = false;
		GameObject wp = Find("WP_1");
		wp.GetComponent<DrawLineToNext>().show = true;
		wp.GetComponent<DrawLineToNext>().OnDrawGizmos();
		Application.isPlaying = true;
		Assert.Equal(1, Count("DrawLine (-40.00, 0.00, 80.00) (-15.00, 0.00, 50.00)"));
		Assert.True(Find("WP_2").GetComponent<DrawLineToNext>().show);
		Assert.False(wp.GetComponent<Renderer>().enabled);
	}
}
