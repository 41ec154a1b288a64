// The host's part of Unity's job for this game: it places each level's objects, components and
// field values in code, as the engine's loader would from the scenes, and holds the prefabs and
// Resources. Missing art is a blank placeholder: a sprite is a UISprite with a name.
using System.IO;
using UnityEngine;

/// <summary>
/// Everything here is static. Start fixes the config URL and the data path, builds the shared
/// prefabs once into the fields below, and pairs each level name with the method that builds it.
/// The three game levels all use BuildGame, so they come out the same.
/// </summary>
public static class Levels
{
	static string configUrl;
	/// <summary>
	/// Prefabs made once by MakePrefabs and read by every later level build; they stay null until
	/// Start has run MakePrefabs.
	/// </summary>
	static GameObject boomEffect, hitEffect, fireEffect, bombEffect, enemyShot, rifleShot, launcherShot, rocket;
	static GameObject tank, zeep, air, supplyBullet, supplyHP, hpBar, bullet;

	// Registers the levels in build order and loads Main.
	public static void Start(string configFile, string dataFolder)
	{
		// GetFullPath resolves against the current directory at this moment, so relative arguments
		// are fixed here and not at each load.
		configUrl = "file://" + Path.GetFullPath(configFile);
		Engine.dataPath = Path.GetFullPath(dataFolder);
		// Prefabs must exist before any level is added or loaded, because BuildGame wires these
		// fields into the scene and would otherwise store nulls.
		MakePrefabs();
		Engine.AddLevel("Main", BuildMain);
		Engine.AddLevel("Game1", BuildGame);
		Engine.AddLevel("Game2", BuildGame);
		Engine.AddLevel("Game3", BuildGame);
		Engine.LoadLevel(0);
	}

	// The position is the local one under a parent.
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		if (parent != null)
		{
			// The parent is set before the position, so x, y and z are taken relative to the
			// parent and not to the world.
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static UILabel Label(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<UILabel>();
	}

	static UISprite Sprite(string name, GameObject parent)
	{
		UISprite sprite = Make(name, parent).AddComponent<UISprite>();
		// Every sprite made here shows its own object name as the sprite name, e.g. Sprite("Bar",
		// …) shows "Bar".
		sprite.spriteName = name;
		return sprite;
	}

	static GameObject Effect(string name, float time)
	{
		GameObject effect = Engine.Prefab(name);
		// Each effect prefab gets a Destroyer with the given time: 3 for Boom Effect, 1 for Hit
		// Effect and Fire Effect.
		effect.AddComponent<Destroyer>().time = time;
		return effect;
	}

	/// <summary>
	/// Shared setup for the player's three shots: tagged shot, the given demage, and hitEffect for
	/// hits on terrain and on objects alike. Callers add a Destroyer or other fields afterwards.
	/// </summary>
	static GameObject PlayerShot(string name, int demage)
	{
		GameObject go = Engine.Prefab(name);
		go.tag = "shot";
		Shot shot = go.AddComponent<Shot>();
		shot.demage = demage;
		shot.terrainEffect = hitEffect;
		shot.objectEffect = hitEffect;
		go.AddComponent<Rigidbody>();
		go.AddComponent<SphereCollider>();
		return go;
	}

	/// <summary>
	/// Shared setup for Tank, Zeep and Air. It adds the enemy component of type T with its hp, the
	/// shared enemyShot, the effects, attack ratio 50 and destroy delay 2. It also adds a
	/// WPControler with the given speed, rotSpeed 90 and demage 5, plus a kinematic Rigidbody, a
	/// BoxCollider and an AudioSource.
	/// </summary>
	static T EnemyPrefab<T>(string name, Enemy.Type type, int fullHp, float speed) where T : Enemy, new()
	{
		GameObject go = Engine.Prefab(name);
		go.tag = "enermy";
		T enemy = go.AddComponent<T>();
		enemy.type = type;
		enemy.fullHp = fullHp;
		enemy.shot = enemyShot;
		enemy.fireEffect = fireEffect;
		enemy.boomEffect = boomEffect;
		// Fire Position sits 1 up and 2 ahead of the enemy's origin. Tank later moves it under its
		// cannon.
		enemy.fireEffectPosition = Make("Fire Position", go, 0, 1, 2).transform;
		enemy.attackRatio = 50;
		enemy.destroyDelay = 2;
		WPControler wp = go.AddComponent<WPControler>();
		wp.speed = speed;
		wp.rotSpeed = 90;
		wp.demage = 5;
		// Kinematic, so physics forces and gravity do not move the enemy's body.
		go.AddComponent<Rigidbody>().isKinematic = true;
		go.AddComponent<BoxCollider>();
		go.AddComponent<AudioSource>();
		return enemy;
	}

	/// <summary>
	/// Supply prefabs share a yellowish colour (1, 0.9, 0.2) and gravityScale 100. Their trigger
	/// SphereCollider reports overlaps instead of acting as a solid body.
	/// </summary>
	static T Supply<T>(string name) where T : Supply, new()
	{
		GameObject go = Engine.Prefab(name);
		T supply = go.AddComponent<T>();
		supply.gravityScale = 100;
		supply.color = new Color(1, 0.9f, 0.2f);
		go.AddComponent<Rigidbody>();
		go.AddComponent<SphereCollider>().isTrigger = true;
		return supply;
	}

	/// <summary>
	/// Order matters. hitEffect, fireEffect and boomEffect are made first because the shots and
	/// enemies below store them. enemyShot comes before EnemyPrefab, which hands it to every enemy.
	/// </summary>
	static void MakePrefabs()
	{
		boomEffect = Effect("Boom Effect", 3);
		hitEffect = Effect("Hit Effect", 1);
		fireEffect = Effect("Fire Effect", 1);
		// Bomb Effect gets no Destroyer, unlike the three effects above. Its child carries a
		// BombSound with its own AudioSource.
		bombEffect = Engine.Prefab("Bomb Effect");
		GameObject bombSound = Make("Bomb Sound", bombEffect);
		bombSound.AddComponent<BombSound>();
		bombSound.AddComponent<AudioSource>();

		enemyShot = Engine.Prefab("Enemy Shot");
		enemyShot.tag = "EnemyShot";
		ShotEnemy shotEnemy = enemyShot.AddComponent<ShotEnemy>();
		shotEnemy.demage = 1;
		shotEnemy.shotEffect = hitEffect;
		enemyShot.AddComponent<Rigidbody>();
		enemyShot.AddComponent<SphereCollider>().isTrigger = true;
		enemyShot.AddComponent<AudioSource>();
		enemyShot.AddComponent<Destroyer>().time = 3;

		// Demage per shot: rifle 5, launcher 15, rocket 30. The rifle and launcher shots get
		// Destroyer time 3; the rocket gets no Destroyer here.
		rifleShot = PlayerShot("Rifle Shot", 5);
		rifleShot.AddComponent<Destroyer>().time = 3;
		launcherShot = PlayerShot("Launcher Shot", 15);
		launcherShot.AddComponent<Destroyer>().time = 3;
		// Only the launcher shot gets a boomScale, 4.
		launcherShot.GetComponent<Shot>().boomScale = 4;
		rocket = PlayerShot("Rocket", 30);
		// The rocket's Flame child starts inactive and is stored as the rocket's shotEffect.
		GameObject flame = Make("Flame", rocket);
		flame.SetActive(false);
		rocket.GetComponent<Shot>().shotEffect = flame;

		// Tank: 30 hp, speed 4. Its Fire Position is moved from the body onto the Cannon, so it
		// moves with the cannon.
		Tank t = EnemyPrefab<Tank>("Tank", Enemy.Type.Tank, 30, 4);
		t.cannon = Make("Cannon", t.gameObject, 0, 1, 0).transform;
		t.fireEffectPosition.parent = t.cannon;
		t.attackDelay = 3;
		t.moveDelay = 2;
		t.cannonRotateSpeed = 90;
		tank = t.gameObject;

		// Zeep: 20 hp, speed 6. Its attack delay ranges from 3 to 5 and its attack time from 2 to
		// 3, with attackDelay 1.
		Zeep z = EnemyPrefab<Zeep>("Zeep", Enemy.Type.Zeep, 20, 6);
		z.minAttackDelay = 3;
		z.maxAttackDelay = 5;
		z.minAttackTime = 2;
		z.maxAttackTime = 3;
		z.attackDelay = 1;
		zeep = z.gameObject;

		// Air uses the base Enemy: 10 hp, speed 10, effectType Sequence. Its fireEffect is
		// replaced by its own inactive Flame child instead of the shared Fire Effect prefab.
		Enemy a = EnemyPrefab<Enemy>("Air", Enemy.Type.Air, 10, 10);
		a.attackDelay = 2;
		a.effectType = Enemy.EffectType.Sequence;
		a.fireEffect = Make("Flame", a.gameObject);
		a.fireEffect.SetActive(false);
		air = a.gameObject;

		SupplyBullet sb = Supply<SupplyBullet>("Supply Bullet");
		// weaponIndex 2 is the bazooka's place in the arrays that BuildGame gives WeaponManager
		// (rifle, launcher, bazooka).
		sb.weaponIndex = 2;
		sb.addCount = 5;
		supplyBullet = sb.gameObject;
		supplyHP = Supply<SupplyHP>("Supply HP").gameObject;
		supplyHP.GetComponent<SupplyHP>().addHP = 5;

		hpBar = Engine.Prefab("HP Bar");
		hpBar.AddComponent<UISprite>().spriteName = "HP Bar";
		bullet = Engine.Prefab("Bullet");
		bullet.AddComponent<FireBullet1>();
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<SphereCollider>();

		// These three prefabs are reached by path, so each is also registered under a "Prefabs/"
		// name.
		GameObject hpBack = Engine.Prefab("Sprite HP Back");
		hpBack.AddComponent<EnemyHPBar>();
		Sprite("Sprite HP", hpBack);
		Engine.Register("Prefabs/Sprite HP Back", hpBack);

		GameObject exit = Engine.Prefab("UI Exit");
		// Both buttons carry Exit, told apart only by m_eState.
		Make("Button OK", exit).AddComponent<Exit>().m_eState = Exit.BUTTONSTATE.OK;
		Make("Button Cancel", exit).AddComponent<Exit>().m_eState = Exit.BUTTONSTATE.CANCEL;
		Engine.Register("Prefabs/UI Exit", exit);

		GameObject supplyText = Engine.Prefab("Label Supply Text");
		supplyText.AddComponent<UILabel>();
		// The floating supply text gets moveSpeed 1 and Destroyer time 1.
		supplyText.AddComponent<SupplyText>().moveSpeed = 1;
		supplyText.AddComponent<Destroyer>().time = 1;
		Engine.Register("Prefabs/Label Supply Text", supplyText);
	}

	/// <summary>
	/// Builds the menu. A UI Root carries MainGUI, MainMenu and Config. Under it sit the main
	/// panel, a stage panel that starts hidden, and a hidden notice and loading sprite. The
	/// references between them are set at the end, once every object exists.
	/// </summary>
	static void BuildMain()
	{
		Make("FPS").AddComponent<FPSDisplayScript>();
		Make("Camera").AddComponent<Camera>();

		GameObject root = Make("UI Root");
		root.AddComponent<UIRoot>().manualHeight = 720;
		MainGUI gui = root.AddComponent<MainGUI>();
		// MainGUI, the fuller of the two, runs the menu; MainMenu is kept for OnClickExit, the notice's close.
		MainMenu menu = root.AddComponent<MainMenu>();
		menu.enabled = false;
		root.AddComponent<Config>().url = configUrl;

		GameObject panelMain = Make("Panel Main", root);
		panelMain.AddComponent<MainPanel>().main = gui;
		UISprite facebook = Sprite("Sprite Facebook", panelMain);
		facebook.gameObject.AddComponent<FacebookButton>();

		GameObject panelStage = Make("Panel Stage", root);
		panelStage.AddComponent<StagePanel>().main = gui;
		panelStage.SetActive(false);
		// Stages are numbered 1 to 3 but the array starts at 0, hence i - 1. For example, Button
		// Stage 1 is stored in buttons[0] with stage 1.
		var buttons = new StartButton[3];
		for (int i = 1; i <= 3; ++i)
		{
			GameObject button = Make("Button Stage " + i, panelStage);
			buttons[i - 1] = button.AddComponent<StartButton>();
			buttons[i - 1].stage = i;
			// Each stage button has a Label Score child whose StageScore has the same stage
			// number.
			GameObject score = Make("Label Score", button);
			score.AddComponent<UILabel>();
			score.AddComponent<StageScore>().stage = i;
		}

		GameObject notice = Make("Sprite Notice", root);
		notice.AddComponent<UITexture>();
		notice.AddComponent<ExitAd>();
		notice.SetActive(false);
		// Loading is made after the loop, so a second pass hands it to each stage button.
		GameObject loading = Sprite("Sprite Loading", root).gameObject;
		loading.SetActive(false);
		foreach (StartButton button in buttons)
		{
			button.loading = loading;
		}

		// Panel order is main then stage, so panels[0] is Panel Main and panels[1] is Panel Stage.
		gui.panels = new[] { panelMain, panelStage };
		gui.notice = notice;
		gui.m_uspFacebook = facebook;
		menu.main = panelMain;
		menu.notice = notice;
	}

	/// <summary>
	/// Builds one game level. Objects are made first, and cross-references such as the weapon
	/// arrays and supply positions are filled in once their targets exist.
	/// </summary>
	static void BuildGame()
	{
		GameObject manager = Make("GameManager");
		GameManager gameManager = manager.AddComponent<GameManager>();
		WeaponManager weapons = manager.AddComponent<WeaponManager>();
		manager.AddComponent<Config>().url = configUrl;
		manager.AddComponent<Game>();
		// Supplies are the bullet and HP prefabs. Their positions are set further down, once the
		// supply points exist.
		gameManager.supplies = new[] { supplyBullet, supplyHP };
		gameManager.interval = 10;
		gameManager.bannerTime = 30;

		// The player is this camera, 2 units up and tagged Player. The weapons are made as its
		// children, so they turn with it.
		GameObject mainCamera = Make("_Main Camera", null, 0, 2, 0);
		mainCamera.tag = "Player";
		mainCamera.AddComponent<Camera>().fieldOfView = 60;
		Rotation rotation = mainCamera.AddComponent<Rotation>();
		rotation.rotAngle = 60;
		rotation.rotateSpeed = 60;
		mainCamera.AddComponent<FirstPersonCamera>();

		// The rifle has 999 bullets and, besides the Muzzle from Weapon, a Muzzle 2 and left and
		// right barrels at x = -0.3 and 0.3.
		Rifle rifle = Weapon<Rifle>("Gun", mainCamera, rifleShot);
		rifle.bulletCount = 999;
		rifle.muzzle2 = Make("Muzzle 2", rifle.gameObject, -0.3f, -0.3f, 1).transform;
		rifle.leftMuzzle = Make("Barrel Left", rifle.gameObject, -0.3f, -0.3f, 0.5f).transform;
		rifle.rightMuzzle = Make("Barrel Right", rifle.gameObject, 0.3f, -0.3f, 0.5f).transform;
		// The launcher has 10 bullets with shotDelay 1. The bazooka has 5 bullets with shotDelay 2
		// and delay 0.1.
		Gun launcher = Weapon<Gun>("Launcher", mainCamera, launcherShot);
		launcher.bulletCount = 10;
		launcher.shotDelay = 1;
		Bazooka bazooka = Weapon<Bazooka>("Bazooka", mainCamera, rocket);
		bazooka.bulletCount = 5;
		bazooka.shotDelay = 2;
		bazooka.delay = 0.1f;

		Make("Camera").AddComponent<Camera>();
		GameObject life = Make("Life Manager");
		life.AddComponent<LifeManager>();
		life.AddComponent<BoxCollider>().isTrigger = true;
		Make("BombPosition", null, 0, 1, 3);
		Make("Enemy");

		GameObject root = Make("UI Root");
		root.AddComponent<UIRoot>();
		KillPoint killPoint = root.AddComponent<KillPoint>();
		Rank rank = root.AddComponent<Rank>();
		GUIManager gui = root.AddComponent<GUIManager>();
		gui.zoomInFOV = 20;
		gui.zoomOutFOV = 60;

		GameObject panel = Make("Panel Game", root);
		killPoint.lbKillPoint = Label("Label Kill", panel);
		Label("Label time", panel).gameObject.AddComponent<Timer>();
		// Order is rifle, launcher, bazooka. The loops below use it by index, so guns[i] gets
		// Label Count i.
		var guns = new Gun[] { rifle, launcher, bazooka };
		for (int i = 0; i < 3; ++i)
		{
			guns[i].labelCount = Label("Label Count " + i, panel);
		}
		weapons.lbBulletCount = Label("Label Bullet", panel);
		var targets = new GameObject[3];
		for (int i = 0; i < 3; ++i)
		{
			targets[i] = Sprite("Sprite Target " + i, panel).gameObject;
		}
		// The fire buttons use the same indexes 0 to 2. Each has reloadTime 1 and its own Bar
		// sprite child.
		for (int i = 0; i < 3; ++i)
		{
			FireControl fire = Make("Button Fire " + i, panel).AddComponent<FireControl>();
			fire.index = i;
			fire.reloadTime = 1;
			fire.bar = Sprite("Bar", fire.gameObject);
		}
		// Only the launcher and the bazooka (indexes 1 and 2) get a reload fill sprite; the rifle
		// gets none.
		for (int i = 1; i <= 2; ++i)
		{
			guns[i].fillAmount = Sprite("Sprite Reload " + i, panel).gameObject.AddComponent<FillAmount>();
		}
		gui.goZoomIn = Sprite("Button Zoom In", panel).gameObject;
		gui.goZoomOut = Sprite("Button Zoom Out", panel).gameObject;
		Sprite("Sprite Support", panel).gameObject.AddComponent<UIButton>();
		Sprite("Sprite Support Cooltime", panel);
		// The damage flash starts fully transparent. Its Demage has toAlpha 0.6 and duration 0.3.
		UISprite flash = Sprite("Sprite Demage", panel);
		flash.alpha = 0;
		Demage demage = flash.gameObject.AddComponent<Demage>();
		demage.toAlpha = 0.6f;
		demage.duration = 0.3f;
		Make("HP", panel).AddComponent<HP>().bar = hpBar;
		Make("Drag Area", panel).AddComponent<TouchScreen>().camera = mainCamera.transform;
		SpriteArrow arrow = Sprite("Sprite Arrow", panel).gameObject.AddComponent<SpriteArrow>();
		arrow.format = "arrow_{0}";
		arrow.fps = 10;
		arrow.count = 4;

		GameObject result = Make("Panel Result", root);
		killPoint.lbTotal = Label("Label Total", result);
		killPoint.lbAir = Label("Label Air", result);
		killPoint.lbTank = Label("Label Tank", result);
		killPoint.lbZeep = Label("Label Zeep", result);
		rank.lbRank = Label("Label Rank", result);
		rank.lbBest = Label("Label Best", result);
		rank.lbWorld = Label("Label World", result);
		Make("Panel Pause", root);
		Sprite("Sprite GaemOver", root);

		GameObject factoryObject = Make("Factory");
		Factory factory = factoryObject.AddComponent<Factory>();
		// Four waypoints, WP_1 to WP_4, under Factory, paired by index: from (-40, 0, 80) far out
		// to (0, 0, 4) near the player.
		float[] wpX = { -40, -15, 15, 0 };
		float[] wpZ = { 80, 50, 30, 4 };
		for (int i = 0; i < 4; ++i)
		{
			GameObject wp = Make("WP_" + (i + 1), factoryObject, wpX[i], 0, wpZ[i]);
			wp.AddComponent<Renderer>();
			wp.AddComponent<DrawLineToNext>();
		}
		factory.attackArea = Make("Attack Area", null, 0, 0, 40);
		factory.attackArea.AddComponent<BoxCollider>().isTrigger = true;
		// Spawn list by time: a tank at 2, a zeep at 4, an air enemy at 6 and another tank at 10.
		factory.datas = new[] { Spawn(2, tank), Spawn(4, zeep), Spawn(6, air), Spawn(10, tank) };
		GameObject terrain = Make("Terrain", null, 0, -1, 0);
		terrain.tag = "terrain";
		terrain.AddComponent<BoxCollider>();
		// Two supply points, 20 up and 25 ahead, at x = -10 and x = 10.
		gameManager.positions = new[] { Make("Supply Point 1", null, -10, 20, 25).transform, Make("Supply Point 2", null, 10, 20, 25).transform };

		GameObject bombingObject = Make("Bombing", null, 0, 30, 0);
		Bombing bombing = bombingObject.AddComponent<Bombing>();
		bombingObject.AddComponent<AudioSource>();
		bombing.effect = bombEffect;
		bombing.f14s = new GameObject[2];
		for (int i = 0; i < 2; ++i)
		{
			// i * 10 - 5 puts the two F14s at x = -5 and x = 5, 20 behind the Bombing object.
			bombing.f14s[i] = Make("F14 " + (i + 1), bombingObject, i * 10 - 5, 0, -20);
			bombing.f14s[i].AddComponent<Animator>();
		}
		bombing.datas = new BombingData[3];
		for (int i = 0; i < 3; ++i)
		{
			var data = new BombingData();
			// The bomb times are 0.5, 1 and 1.5, and the points are at x = -10, 0 and 10. Local y
			// -30 under Bombing at 30 gives world height 0. Only the first point has sound set.
			data.time = 0.5f * (i + 1);
			data.transform = Make("Bomb Point " + (i + 1), bombingObject, i * 10 - 10, -30, 50).transform;
			data.sound = i == 0;
			bombing.datas[i] = data;
		}
		bombing.bombingTime = 3;
		bombing.coolTime = 20;

		GameObject wind = Make("Wind");
		// One AudioSource is added and handed to WindSoundManager in the same step.
		wind.AddComponent<WindSoundManager>().m_pSound = wind.AddComponent<AudioSource>();
		GameObject barrel = Make("Barrel", null, 6, 0, 12);
		barrel.AddComponent<Explosion>().Effect = boomEffect;
		barrel.AddComponent<BoxCollider>();
		GameObject turret = Make("Turret", null, -8, 0, 20);
		FireBullet fireBullet = turret.AddComponent<FireBullet>();
		fireBullet.bullet = bullet;
		fireBullet.firePos = Make("Fire Pos", turret, 0, 1, 1).transform;
		GameObject follow = Make("Follow Camera", null, 0, 4, -6);
		follow.AddComponent<Camera>();
		follow.AddComponent<CameraControl>();
		GameObject orbit = Make("Orbit Camera", null, 0, 10, -15);
		orbit.AddComponent<Camera>();
		orbit.AddComponent<SmoothFollow>().target = life.transform;

		// Set last. The three arrays must line up index for index: rifle, launcher, bazooka.
		weapons.weapons = new[] { rifle.gameObject, launcher.gameObject, bazooka.gameObject };
		weapons.guns = guns;
		weapons.targetGUIs = targets;
	}

	/// <summary>
	/// Shared gun setup as a child of the camera: force 8000 and effectTime 0.1. It adds a Muzzle
	/// at (0.3, -0.3, 1) and an inactive Flash just ahead of it at z 1.2.
	/// </summary>
	static T Weapon<T>(string name, GameObject camera, GameObject shot) where T : Gun, new()
	{
		GameObject go = Make(name, camera);
		T gun = go.AddComponent<T>();
		go.AddComponent<AudioSource>();
		gun.shot = shot;
		gun.force = 8000;
		gun.effectTime = 0.1f;
		gun.muzzle = Make("Muzzle", go, 0.3f, -0.3f, 1).transform;
		gun.effect = Make("Flash", go, 0.3f, -0.3f, 1.2f);
		gun.effect.SetActive(false);
		return gun;
	}

	static FactoryData Spawn(float time, GameObject enemy)
	{
		var data = new FactoryData();
		data.time = time;
		data.enermy = enemy;
		return data;
	}
}
