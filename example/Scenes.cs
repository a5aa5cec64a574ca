/*
 * Builds the two scenes for Engine. Register files each builder under its build index, and
 * Engine.LoadNow later calls the chosen builder while waking is held off, so every object and
 * reference set here exists before any Awake runs. Builders create objects through Make, attach
 * art, colliders, labels, sounds, particles and tweens with the helpers below, and fill the game
 * components' fields directly. Objects passed to Engine.MakePrefab leave the scene and serve only
 * as templates that the game clones. Engine wakes and starts scripts by walking its object list in
 * order, so moving a Make call can change which Start runs first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The build's scenes, 0 "title" and 1 "room", as the saved scenes would hold them: the game's own
/// components with the references they read. Art is blank sprites of a size. Objects are created in
/// the order their Start must run: the spawner before GameManager, GameManager before SoundManager.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Used both as a layer index and as a mask: 1 &lt;&lt; 8 is 256, the value given to the
	/// emptiness camera's culling mask and to GameManager.junkLayer.
	/// </summary>
	public const int JunkLayer = 8;
	/// <summary>
	/// Color32 bytes convert to 0–1 floats when assigned to a Color, so 247 becomes about 0.97.
	/// </summary>
	static readonly Color pink = new Color32(247, 62, 209, 255);

	/// <summary>
	/// Must run once before any Application.LoadLevel call, since the level list starts empty. A
	/// second call would append duplicate entries; Host guards against that with its registered
	/// flag.
	/// </summary>
	public static void Register()
	{
		// The other 30 of the 32 layer slots stay null.
		Engine.layerNames[0] = "Default";
		Engine.layerNames[JunkLayer] = "Junk";
		Engine.AddLevel("title", Title);
		Engine.AddLevel("room", Room);
	}

	static void Title()
	{
		// The tag lets Camera.main find this camera, and Engine.SetMouse relies on it to turn
		// world points into screen points.
		Cam("Main Camera", 5).gameObject.tag = "MainCamera";
		Make("PlayButton").AddComponent<TitleScreenPlayButton>();
		GameObject window = Make("TutorialWindow");
		TitleHowToPlayManager howTo = Make("HowToPlay").AddComponent<TitleHowToPlayManager>();
		howTo.tutorialWindows = window;
		// Pages are added in order, so tutPages[0] is TutorialPage1.
		for (int i = 1; i <= 3; i++) howTo.tutPages.Add(Make("TutorialPage" + i, window.transform));
		howTo.backButton = Make("BackButton", window.transform);
		howTo.nextButton = Make("NextButton", window.transform);
		StoryPageManager story = Make("Story").AddComponent<StoryPageManager>();
		// StoryWindow and CreditsWindow start inactive, so Engine's Wake skips their scripts until
		// something activates them.
		story.storyWindow = Make("StoryWindow", null, 0, 0, false);
		Make("CreditsWindow", null, 0, 0, false).AddComponent<SetUnActive>();
		GameObject logo = Make("Logo");
		Art(logo, 6, 2, 0);
		PingPongPositionTween floating = logo.AddComponent<PingPongPositionTween>();
		floating.startPosition = new Vector3(0, 2, 0);
		floating.endPosition = new Vector3(0, 2.5f, 0);
		floating.heighOfWave = 0.1f;
		floating.waveVariables = new Vector3(1, 2, 2);
	}

	static void Room()
	{
		Camera main = Cam("Main Camera", 5);
		main.gameObject.tag = "MainCamera";
		Camera emptiness = Cam("EmptinessCamera", 2);
		emptiness.enabled = false;
		// This camera renders only objects on layer 8: the junk and the box interiors.
		emptiness.cullingMask = 1 << JunkLayer;
		emptiness.backgroundColor = new Color(0.5f, 0.5f, 0.5f);
		UIViewport viewport = Make("UICamera").AddComponent<UIViewport>();
		viewport.sourceCamera = main;
		// Corners at (4.5, 4.5) and (8.5, 1) give UIViewport a 4 by 3.5 world rectangle.
		viewport.topLeft = Make("ViewTopLeft", null, 4.5f, 4.5f).transform;
		viewport.bottomRight = Make("ViewBottomRight", null, 8.5f, 1).transform;

		List<GameObject> boxes = new List<GameObject>();
		for (int i = 1; i <= 2; i++)
		{
			// Both boxes share one position; the shown code gives GameManager the list and sets
			// nothing else that tells them apart.
			GameObject box = Make("Box" + i, null, -1.45f, -0.2f);
			box.tag = "Box";
			GameObject interior = Make("Interior", box.transform);
			interior.layer = JunkLayer;
			Art(interior, 3, 3.6f, -1).color = pink;
			GameObject contents = Make("BoxContents", box.transform);
			// The trigger matches the 3 by 3.6 interior art, so junk overlapping the drawn inside
			// of the box is what the tracker counts.
			Solid(contents, 3, 3.6f).isTrigger = true;
			contents.AddComponent<TrackTriggerColliders>().trackerType = TrackTriggerColliders.TrackerType.boxContents;
			GameObject front = Make("BoxFront", box.transform);
			Art(front, 3.2f, 3.8f, 10);
			front.AddComponent<AddBoxFrontToGameManager>();
			boxes.Add(box);
		}
		OverflowLineCheck line = Make("OverflowLine").AddComponent<OverflowLineCheck>();
		// The children sit at the OverflowLine's origin offsets. The line runs from x -2.95 to
		// 0.05, 3 wide and centred on the boxes' x of -1.45. Its y of 1.6 is the box top: -0.2 +
		// 3.6 / 2.
		line.startOfLineTransform = Make("LineStart", line.transform, -2.95f, 1.6f).transform;
		line.endOfLineTransform = Make("LineEnd", line.transform, 0.05f, 1.6f).transform;
		GameObject overflow = Make("OverflowTrigger", null, -1.45f, 2.4f);
		// Placed at y 2.4 with height 1.6, this trigger spans y 1.6 to 3.2, the band just above
		// the overflow line.
		Solid(overflow, 3, 1.6f).isTrigger = true;
		overflow.AddComponent<TrackTriggerColliders>().trackerType = TrackTriggerColliders.TrackerType.overflow;
		GameObject dashed = Make("DashedLine", null, -1.45f, 1.6f);
		Art(dashed, 6, 0.1f, 11);
		dashed.AddComponent<AddDashedLineToGameManager>();

		JunkSpawnerManager spawner = Make("JunkSpawner", null, 1.8f, 3).AddComponent<JunkSpawnerManager>();
		// The spawner gets a single rule entry, with 4 for timeBetweenItemSpawns and 15 for
		// maxObjects.
		spawner.levelRules.Add(new JunkList { timeBetweenItemSpawns = 4, maxObjects = 15 });
		spawner.fallTimerSprite = Make("FallTimer").AddComponent<UI2DSprite>();
		spawner.timerStoppedIcon = Make("TimerStoppedIcon", null, 0, 0, false);
		spawner.timeTickerSound = Audio("TimeTicker", spawner.transform);
		spawner.replicatorParticles = Particles("ReplicatorParticles", spawner.transform);
		spawner.timerParticles = Particles("TimerParticles", null);
		// Tween returns the tween disabled, so this 1.3-to-1 scale pop over 0.3 s waits for a Play
		// call.
		spawner.fallTimerButton = Tween<TweenScale>(Make("FallTimerButton"), new Vector3(1.3f, 1.3f, 1), Vector3.one, 0.3f);
		string[] kinds = { "Dino1", "Dino2", "Boat", "Tire" };
		// The points and chances arrays are read by the same index as kinds, so all three must
		// stay the same length and order. For example, Boat is index 2: 50 points, chance 150.
		int[] points = { 100, 100, 50, 75 }, chances = { 100, 100, 150, 100 };
		for (int i = 0; i < kinds.Length; i++)
		{
			GameObject junk = Make(kinds[i]);
			junk.tag = "Junk";
			junk.layer = JunkLayer;
			Art(junk, 1.5f, 1.5f, 0);
			// Each junk item gets a solid 1.5 collider plus a larger 1.8 trigger around it.
			Solid(junk, 1.5f, 1.5f);
			Solid(junk, 1.8f, 1.8f).isTrigger = true;
			junk.AddComponent<Rigidbody2D>();
			junk.AddComponent<HingeJoint2D>();
			JunkLogic logic = junk.AddComponent<JunkLogic>();
			// The id is the lower-cased kind, for example "dino1".
			logic.id = kinds[i].ToLower();
			logic.soundRefID = "thud";
			logic.pointsValue = points[i];
			// Tire gets 1 here; every other kind gets 0.
			logic.LevelToStartSpawning = kinds[i] == "Tire" ? 1 : 0;
			junk.AddComponent<ChanceToSpawn>().chanceToSpawn = chances[i];
			// After MakePrefab, the template is gone from the scene, so Host's "show" and
			// FindGameObjectsWithTag list only clones.
			spawner.AllJunkPrefabs.Add(Engine.MakePrefab(junk));
		}

		// The same label is passed to GameManager as roundTimerLabel further down.
		UILabel scoreLabel = Label("ScoreLabel", null, "0");
		GameObject boxScore = Make("BoxScoreLabel", null, 5, 3.5f, false);
		boxScore.tag = "ScoreTarget";
		boxScore.AddComponent<UILabel>();
		boxScore.AddComponent<boxScoreLabelManager>();
		// One inactive close button is shared by the full bar and GameManager.
		GameObject closeBox = Make("CloseBoxButton", null, 0, 0, false);
		Tween<TweenScale>(closeBox, new Vector3(0.1f, 0.1f, 1), Vector3.one, 0.25f);
		GameObject bar = Make("FullBar");
		UIJunkFullBarLogic fill = bar.AddComponent<UIJunkFullBarLogic>();
		fill.panel = Make("BarClip", bar.transform).AddComponent<UIPanel>();
		fill.closeBoxButton = closeBox;
		GameObject gameOver = Make("GameOverPanel", null, 0, 0, false);
		Label("FinalScore", gameOver.transform).gameObject.AddComponent<GrabScoreForThisLabel>();
		GameObject topScores = Make("TopScores", null, 0, 0, false);
		HiScoreManager hiScores = topScores.AddComponent<HiScoreManager>();
		for (int i = 1; i <= 5; i++) hiScores.scoreLabels.Add(Label("TopScore" + i, topScores.transform));
		GameObject meter = Make("FullnessMeter", null, 7.5f, 0);
		Art(meter, 0.5f, 0.5f, 0);
		meter.AddComponent<FullnessMeterLogic>().textLabel = Make("FullnessText", meter.transform).AddComponent<TextMesh>();

		// GameManager is made after the spawner and the UI it references, and all of its fields
		// below are set before the builder returns.
		GameManager game = Make("GameManager").AddComponent<GameManager>();
		game.listOfBoxPrefabs = boxes;
		game.NewRecordObject = Make("NewRecord", gameOver.transform, 0, 0, false);
		game.BoxNumberComplete = Label("BoxComplete", null, "", false);
		game.scorePrefab = ScorePopup();
		game.BeamEffectPrefab = Beam();
		game.boxScoreLabel = boxScore;
		game.bonusMultiplierLabel = Label("MultiplierLabel", null, "", false);
		game.scoreGrowSound = Audio("ScoreGrowSound", game.transform);
		game.scorePointForItem = Audio("ScorePointSound", game.transform);
		game.TopScores = topScores;
		game.warningSign = Make("WarningSign", null, 0, 0, false).AddComponent<UI2DSprite>();
		game.GameOverPanel = gameOver;
		game.GoodObject = Banner("Good");
		game.GreatObject = Banner("Great");
		game.AwesomeObject = Banner("Awesome");
		game.fillBar = fill;
		// The pearl starts at (7, 3), which equals the tween's from value, so its first step
		// causes no jump.
		game.pearlTween = Tween<TweenPosition>(Make("Pearl", null, 7, 3), new Vector3(7, 3, 0), new Vector3(7, -3, 0), 1);
		game.junkLayer = 1 << JunkLayer;
		game.emptinessCamera = emptiness;
		game.roundTimerLabel = scoreLabel;
		game.boxesSentLabel = Label("BoxesSent", gameOver.transform);
		game.closeBoxButton = closeBox;
		game.pausedSprite = Make("Paused", null, 0, 0, false);
		game.muteButtonSprite = Make("MuteButton").AddComponent<UIButton>();
		// These sprites belong to no object; they are only values that GameManager holds.
		game.soundOffSprite = new Sprite("SoundOff", 1, 1);
		game.soundOnSprite = new Sprite("SoundOn", 1, 1);
		game.achieveManager = Make("AchievementManager").AddComponent<AchievementManager>();

		SoundManager sound = Make("SoundManager").AddComponent<SoundManager>();
		foreach (string id in new[] { "increasescore", "CrystalTouch", "menuback", "menuforward", "Drop", "shrink", "scoremeterempty", "boxclose", "boxslide", "boxdrop", "thud" })
			sound.SoundGroup.Add(new SoundFX { refID = id, SFX = { new AudioClip { name = id } } });
		sound.NormalMusic = Audio("NormalMusic", sound.transform);
		sound.IntenseMusic = Audio("IntenseMusic", sound.transform);
		sound.GameOverMusic = Audio("GameOverMusic", sound.transform);

		MouseBody hand = Make("MouseBody").AddComponent<MouseBody>();
		hand.gameObject.AddComponent<Rigidbody2D>();
		hand.openHand = Make("OpenHand", hand.transform);
		Art(hand.openHand, 0.8f, 0.8f, 30);
		// The open hand starts active and the closed hand inactive.
		hand.closedHand = Make("ClosedHand", hand.transform, 0, 0, false);
		Art(hand.closedHand, 0.7f, 0.7f, 30);
		hand.powerUpEffectShrink = Particles("ShrinkParticles", hand.transform);
		// The sorting settings go on the particle object itself.
		ParticleSortingLayer sorting = hand.powerUpEffectShrink.gameObject.AddComponent<ParticleSortingLayer>();
		sorting.layerName = "Foreground";
		sorting.sortingOrder = 40;
		hand.powerUpEffectReplicate = Particles("ReplicateParticles", hand.transform);

		PowerUpType[] powers = { PowerUpType.Shrinker, PowerUpType.ClockStopper, PowerUpType.Replicator };
		PowerUpSpawner crystals = Make("PowerUpSpawner", null, 4, 3).AddComponent<PowerUpSpawner>();
		foreach (PowerUpType type in powers)
		{
			GameObject crystal = Make(type + "Crystal");
			crystal.tag = "PowerUp";
			Art(crystal, 0.8f, 0.8f, 5);
			Solid(crystal, 0.8f, 0.8f);
			PowerUpCollector collector = crystal.AddComponent<PowerUpCollector>();
			collector.powerUpType = type;
			// The chain picks green for Shrinker and red for Replicator; ClockStopper fails both
			// tests and gets yellow.
			collector.powerUpColor = type == PowerUpType.Shrinker ? Color.green : type == PowerUpType.Replicator ? Color.red : Color.yellow;
			// Unlike the other particle systems here, the glow is created active.
			collector.partsys = Particles("Glow", crystal.transform, true);
			crystals.powerUpPrefabs.Add(Engine.MakePrefab(crystal));
		}
		PowerUpBarManager powerUpBar = Make("PowerUpBar").AddComponent<PowerUpBarManager>();
		foreach (PowerUpType type in powers)
			powerUpBar.powerUpSpriteList.Add(new Sprite(type.ToString(), 0.5f, 0.5f));

		StevenLookLogic steven = Make("Steven", null, 6, -2.5f).AddComponent<StevenLookLogic>();
		foreach (string head in new[] { "HeadLeftDown", "HeadLeftUp", "HeadRightUp", "HeadRightDown", "HeadScoring" })
			steven.heads.Add(Make(head, steven.transform, 0, 0, false));
		steven.sourceTransform = steven.transform;
		steven.targetTransform = hand.transform;
	}

	/// <summary>The score pop-up: one letter prefab per digit and the plus, each with a flashing
	/// outline, built beside this object and flown to the box score.</summary>
	static GameObject ScorePopup()
	{
		// Keys at 0, 0.5 and 1 give a yellow-red-yellow cycle.
		Gradient flash = new Gradient
		{
			colorKeys = new[] { new GradientColorKey(Color.yellow, 0), new GradientColorKey(Color.red, 0.5f), new GradientColorKey(Color.yellow, 1) }
		};
		List<GameObject> letters = new List<GameObject>();
		foreach (string letter in new[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "+" })
		{
			GameObject prefab = Make(letter);
			Art(prefab, 0.3f, 0.4f, 21);
			// The digit keeps a collider, but it starts disabled.
			Solid(prefab, 0.3f, 0.4f).enabled = false;
			GameObject outline = Make("1_outline", prefab.transform);
			// The outline is 0.04 larger each way and sorts at 20, one below its digit.
			Art(outline, 0.34f, 0.44f, 20);
			outline.AddComponent<SpriteColorFlasher>().grad = flash;
			letters.Add(Engine.MakePrefab(prefab));
		}
		GameObject popup = Make("ScorePopup");
		ScoreTextBuilder builder = popup.AddComponent<ScoreTextBuilder>();
		// GetRange(0, 10) takes "0" through "9", so numberPrefabs[d] is the prefab for digit d,
		// and letters[10] is the plus.
		builder.numberPrefabs = letters.GetRange(0, 10).ToArray();
		builder.plusPrefab = letters[10];
		popup.AddComponent<FloatUpAndDestroy>();
		return Engine.MakePrefab(popup);
	}

	static GameObject Beam()
	{
		GameObject beam = Make("BeamEffect");
		beam.tag = "Beam";
		beam.AddComponent<AudioSource>();
		BeamEffect effect = beam.AddComponent<BeamEffect>();
		effect.beamMat = new Material { name = "Beam" };
		// Both particle children start inactive, as Particles defaults to.
		effect.startParticle = Particles("StartParticle", beam.transform).gameObject;
		effect.endParticle = Particles("EndParticle", beam.transform).gameObject;
		return Engine.MakePrefab(beam);
	}

	static GameObject Banner(string name)
	{
		// Banners sit at (0, 1), inactive, and scale up from 0.2 to 1 over 0.5 s once played.
		GameObject banner = Make(name, null, 0, 1, false);
		Tween<TweenScale>(banner, new Vector3(0.2f, 0.2f, 1), Vector3.one, 0.5f);
		return banner;
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the position, so x and y are local to the parent. For example,
		// the heads under Steven sit at Steven's own point.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		// Inactive objects still stay in the scene list; only their scripts wait for activation.
		go.SetActive(active);
		return go;
	}

	static SpriteRenderer Art(GameObject go, float width, float height, int order)
	{
		SpriteRenderer art = go.AddComponent<SpriteRenderer>();
		// Each sprite is named after its object and sized in world units.
		art.sprite = new Sprite(go.name, width, height);
		art.sortingOrder = order;
		return art;
	}

	static BoxCollider2D Solid(GameObject go, float width, float height)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		return box;
	}

	static UILabel Label(string name, Transform parent, string text = "", bool active = true)
	{
		UILabel label = Make(name, parent, 0, 0, active).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static Camera Cam(string name, float size)
	{
		Camera camera = Make(name).AddComponent<Camera>();
		// The camera sits 10 units back on z, in front of the z 0 plane.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.orthographicSize = size;
		return camera;
	}

	static AudioSource Audio(string name, Transform parent)
	{
		return Make(name, parent).AddComponent<AudioSource>();
	}

	static ParticleSystem Particles(string name, Transform parent, bool active = false)
	{
		// Particle systems start inactive unless active is passed.
		return Make(name, parent, 0, 0, active).AddComponent<ParticleSystem>();
	}

	static T Tween<T>(GameObject go, Vector3 from, Vector3 to, float duration) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		// Disabled so the tween's Update does not run until PlayForward or PlayReverse enables it.
		tween.enabled = false;
		return tween;
	}
}
