using System;
using UnityEngine;

/// <summary>
/// The Level01 scene, the level-only prefabs, the 7 ground materials and the 17 level maps; and
/// Place, the host's way of moving the whole bike.
/// </summary>
public static class Level01Scene
{
	const string Arr = "Prefabs/InGameObjects/ArrayObjects/";
	const string Single = "Prefabs/InGameObjects/SingleObjects/";
	const string Dep = "Prefabs/InGameObjects/LevelDependentArrays/";

	// The bike at rest on the bottom ground line: wheels of radius 0.5 at scale 0.75 x 0.6 (the
	// type-0 size, which the first BikeMaster.LateUpdate lifts the bike from to the chosen wheel,
	// BikeMaster.cs:313-338), hung from frame-local anchors (+-1, -0.75) of a frame at scale 0.75.
	const float GroundY = -3f;
	const float MasterScale = 0.75f;
	const float WheelY = GroundY + 0.5f * MasterScale * 0.6f;
	const float AnchorX = 1f;
	const float AnchorY = -0.75f;
	const float FrameY = WheelY - AnchorY * MasterScale;

	static readonly Action<GameObject> TriggerCircle = go => go.AddComponent<CircleCollider2D>().isTrigger = true;
	static readonly Action<GameObject> TriggerCapsule = go => go.AddComponent<CapsuleCollider2D>().isTrigger = true;

	// path, script, has a SpriteRenderer, extra components, Sprite[] fields with their counts
	static readonly (string path, Type type, bool renderer, Action<GameObject> extra, (string, int)[] sprites)[] Prefabs =
	{
		(Dep + "CollectableController", typeof(CollectableController), false, null, new (string, int)[0]),
		(Dep + "ElectricArcArray", typeof(ElectricArcController), false, null, new (string, int)[0]),
		(Dep + "MovingObjectArray", typeof(MovingObjectArrayScript), false, null, new (string, int)[0]),
		(Arr + "Collectable", typeof(Collectable), true, TriggerCircle, new[] { ("CollectableAvailableFrames", 41) }),
		(Arr + "ElectricArcElement", typeof(ElectricArcScript), true, TriggerCapsule, new[] { ("availableFrames", 12) }),
		(Arr + "MovingObject", typeof(MovingObjectScript), true, TriggerCapsule, new[] { ("SpiderLine_Frames", 1),
			("SpiderBody_Frames", 6), ("Caterpillar_Frames", 6), ("Bird_Frames", 6), ("Penguin_Frames", 6), ("Unknown_Frames", 1) }),
		(Single + "FinishFlag", typeof(FinishFlagScript), true, null, new (string, int)[0]),
		(Arr + "DustElement", typeof(DustElementScript), true, null, new[] { ("availableFrames", 56) }),
		(Arr + "SingleExplosion", typeof(Explode), true, null, new[] { ("explodeFrames", 8) }),
		(Arr + "FlyingScoreElement", typeof(FlyingScoreScript), true, null, new[] { ("availableFrames", 19) }),
		(Arr + "SparkleElement", typeof(SparkleScript), true, null, new[] { ("availableFrames", 43) }),
		(Arr + "SingleStartLight", typeof(StartLightScript), true, null, new[] { ("availableFrames", 3) }),
		(Single + "UIUnderlayBox", typeof(UIUnderlayBoxScript), true, null, new (string, int)[0]),
		(Arr + "GameOverIcon", typeof(GameOverIconScript), true, null, new[] { ("availableFrames", 5) }),
		(Arr + "GameOverTextElement", typeof(GameOverTextScript), true, null, new[] { ("availableFrames", 8) }),
		(Arr + "LevelDoneIcon", typeof(LevelDoneIconScript), true, null, new[] { ("AvailableImages", 42) }),
		(Single + "HighScoreOnGameOver", typeof(HighScoreOnGameOverScript), true, null, new[] { ("availableFrames", 2) }),
	};

	// Materials/GroundMaterials/<name>; the wheels tell the ground type by these exact frictions
	static readonly (string name, float friction)[] GroundMaterials =
	{
		("Grass", 0.65f), ("Soil", 0.8f), ("Sand", 0.5f), ("Stone", 0.3f), ("Brick", 0.1f), ("Snow", 0.05f), ("Ice", 0.025f),
	};

	// The ground of each level slot, after its theme (PersistentLocalScript.LEVEL_BASE_THEMES)
	static readonly string[] MapGround =
	{
		"Grass", "Sand", "Sand", "Grass", "Grass", "Grass", "Grass", "Soil", "Soil",
		"Soil", "Snow", "Sand", "Brick", "Brick", "Snow", "Ice", "Ice",
	};

	// Scene objects holding only their script
	static readonly (string name, Type type)[] Controllers =
	{
		("CurtainController", typeof(CurtainControllerScript)), ("GameControl", typeof(GameControl)),
		("LevelInitializer", typeof(LevelInitializer)), ("DustController", typeof(DustController)),
		("ExplodeArray", typeof(ExplodeArray)), ("SparkleController", typeof(SparkleController)),
		("FlyingScoreController", typeof(FlyingScoreController)), ("StartLightController", typeof(StartLightController)),
		("GameOverIconController", typeof(GameOverIconController)), ("GameOverTextController", typeof(GameOverTextController)),
		("LevelDoneIconController", typeof(LevelDoneIconController)), ("ScoreArrayScript", typeof(ScoreArrayScript)),
	};

	public static void Register()
	{
		Kit.Register(Prefabs);
		foreach (var m in GroundMaterials)
		{
			var material = m;
			EngineHost.RegisterResource("Materials/GroundMaterials/" + material.name,
				() => new PhysicsMaterial2D { name = material.name, friction = material.friction, bounciness = 0f });
		}
		for (int slot = 0; slot < LevelSpecifics.LEVEL_PREFAB_NAMES.Length; slot++)
		{
			int level = slot;
			EngineHost.RegisterResource(LevelSpecifics.LEVEL_PREFAB_NAMES[level], () => BuildMap(level));
		}
		EngineHost.RegisterScene("Level01", Build);
	}

	// One ground box per row, its top edge on y = -3 + 5k up to the level's top ground line
	static GameObject BuildMap(int level)
	{
		string path = LevelSpecifics.LEVEL_PREFAB_NAMES[level];
		GameObject map = EngineHost.NewPrefab(path.Substring(path.LastIndexOf('/') + 1));
		PhysicsMaterial2D ground = Resources.Load("Materials/GroundMaterials/" + MapGround[level]) as PhysicsMaterial2D;
		for (int k = 0; GroundY + 5f * k <= LevelSpecifics.MAP_TOP_GROUND_LINE[level]; k++)
		{
			GameObject row = EngineHost.NewPrefab("Ground" + k);
			row.transform.SetParent(map.transform, false);
			row.transform.position = new Vector3(0f, GroundY + 5f * k - 0.5f, 0f);
			row.layer = LayerMask.NameToLayer("platforms");
			BoxCollider2D box = row.AddComponent<BoxCollider2D>();
			box.size = new Vector2(28f, 1f);
			box.sharedMaterial = ground;
		}
		// Level 4's one obstacle, a 1 x 1 box standing on the y = 2 line at x = -3.5, off the platforms layer
		if (level == 4)
		{
			GameObject obstacle = EngineHost.NewPrefab("Obstacle");
			obstacle.transform.SetParent(map.transform, false);
			obstacle.transform.position = new Vector3(-3.5f, 2.5f, 0f);
			obstacle.AddComponent<BoxCollider2D>();
			obstacle.AddComponent<ObstacleScript>();
		}
		return map;
	}

	static void Build()
	{
		Kit.MainCamera();
		foreach (var c in Controllers)
		{
			new GameObject(c.name).AddComponent(c.type);
		}
		BuildBike();
		Kit.SceneObject<UIFuseBarLiveArea>("UIFuseBarLiveArea", ("AnimFrames", 4));
		Kit.SceneObject<UIFuseBarDeadArea>("UIFuseBarDeadArea", ("AnimFrames", 4));
		Kit.SceneObject<UIFuseBarLftEdge>("UIFuseBarLftEdge", ("AnimFrames", 8));
		Kit.SceneObject<UIFuseBarLft2nd>("UIFuseBarLft2nd", ("AnimFrames", 8));
		Kit.SceneObject<UIFuseBarRgtEdge>("UIFuseBarRgtEdge", ("AnimFrames", 4));
		Kit.SceneObject<UIBarSparks>("UIBarSparks", ("SparkAnimFrames", 4));
		Kit.SceneObject<UIMotionAxis>("UIMotionAxis");
		Kit.SceneObject<UITouchJumpButton>("UITouchJumpButton");
		Kit.SceneObject<UITrackSpot>("UITrackSpot");
	}

	// The parts are separate roots, as BikeMaster.translateEntireBikeForWheeliePivot moves each.
	static void BuildBike()
	{
		Vector3 at = new Vector3(0f, FrameY, 0f);
		BikeMaster master = new GameObject("BikeMaster").AddComponent<BikeMaster>();
		master.gameObject.AddComponent<Rigidbody2D>();
		Component[] parts =
		{
			master,
			Kit.SceneObject<Rider>("Rider", ("RiderFrames", 8)),
			Kit.SceneObject<Head>("Head", ("HeadAnimFrames", 16)),
			Kit.SceneObject<Shock>("Shock", ("ShockAnimFrames", 4)),
			Kit.SceneObject<Spring>("Spring", ("SpringAnimFrames", 4)),
			Kit.SceneObject<BurningFuse>("BurningFuse", ("FuseAnimFrames", 24)),
			Kit.SceneObject<Dynamite>("Dynamite", ("DynamiteAnimFrames", 8)),
			Kit.SceneObject<SparksOnFuse>("SparksOnFuse", ("SparksAnimFrames", 4)),
		};
		foreach (Component part in parts)
		{
			part.transform.position = at;
		}
		Rigidbody2D[] wheels =
		{
			Wheel(Kit.SceneObject<WheelFront>("WheelFront", ("FrontWheelAnimFrames", 4)), Kit.SceneObject<HubNutFront>("HubNutFront"), AnchorX),
			Wheel(Kit.SceneObject<WheelRear>("WheelRear", ("RearWheelAnimFrames", 4)), Kit.SceneObject<HubNutRear>("HubNutRear"), -AnchorX),
		};

		Frame frame = Kit.SceneObject<Frame>("Frame", ("BikeFrameAnimFrames", 4));
		GameObject go = frame.gameObject;
		go.transform.position = at;
		go.AddComponent<Rigidbody2D>();
		PhysicsMaterial2D bike = new PhysicsMaterial2D { name = "Bike", friction = 1f, bounciness = 0f };
		go.AddComponent<BoxCollider2D>().sharedMaterial = bike;
		go.AddComponent<CircleCollider2D>().sharedMaterial = bike;
		// Along the frame, clear of the largest wheels
		CapsuleCollider2D capsule = go.AddComponent<CapsuleCollider2D>();
		capsule.sharedMaterial = bike;
		capsule.direction = CapsuleDirection2D.Horizontal;
		capsule.size = new Vector2(1f, 0.4f);
		// [0] front, [1] rear (Frame.cs:74-76)
		for (int i = 0; i < 2; i++)
		{
			WheelJoint2D joint = go.AddComponent<WheelJoint2D>();
			joint.connectedBody = wheels[i];
			joint.anchor = new Vector2(i == 0 ? AnchorX : -AnchorX, AnchorY);
			joint.enableCollision = false;
			joint.useMotor = true;
			joint.motor = new JointMotor2D { maxMotorTorque = 10000f };
		}
		GameObject fumes = new GameObject("ExhaustFumes");
		fumes.transform.SetParent(go.transform, false);
		fumes.AddComponent<ParticleSystem>();
	}

	static Rigidbody2D Wheel(Component wheel, Component hubNut, float anchorX)
	{
		Vector3 at = new Vector3(anchorX * MasterScale, WheelY, 0f);
		wheel.transform.position = at;
		hubNut.transform.position = at;
		wheel.gameObject.AddComponent<CircleCollider2D>().radius = 0.5f;
		return wheel.gameObject.AddComponent<Rigidbody2D>();
	}

	/// <summary>
	/// Moves every body of the bike by the same amount so the Frame lands on (x, y). The game's own
	/// copies of the last positions are refreshed; Frame's XpPrevious is private, so the next
	/// Frame.Update sees the move as motion (a move right past the edge wraps, as driving would).
	/// </summary>
	public static void Place(float x, float y, Vector2? velocity = null)
	{
		if (BikeMaster.Instance == null || Frame.Instance == null)
		{
			EngineHost.Print("place: no bike in this scene");
			return;
		}
		BikeMaster.Instance.translateEntireBikeForWheeliePivot(x - Frame.Instance.getXp(), y - Frame.Instance.getYp());
		Frame.Instance.copyCurrentPositionToPrevFramePos();
		WheelFront.Instance.copyCurrentPositionToPrevFramePos();
		WheelRear.Instance.copyCurrentPositionToPrevFramePos();
		// With a velocity, the frame and wheels move at it, as the engine's physics would report.
		if (velocity.HasValue)
		{
			foreach (Component part in new Component[] { Frame.Instance, WheelFront.Instance, WheelRear.Instance })
			{
				part.GetComponent<Rigidbody2D>().velocity = velocity.Value;
			}
		}
	}
}
