using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// The game's scenes, built in code with the objects, names, tags, children and inspector links
	/// the scripts look up: 0 menu, 1 race, 3 loader, 4 online race. Scene 2 is named but empty:
	/// nothing loads it.
	/// </summary>
	public static class Scenes
	{
		public static readonly string[] Names = { "Menu", "Race", "Empty", "Loader", "OnlineRace" };

		// Every object the host made, so that the console finds them while inactive too.
		static readonly List<GameObject> made = new List<GameObject>();

		public static void Register()
		{
			EngineHost.SceneNames = Names;
			EngineHost.SceneBuilder = Build;
		}

		public static void Build(int n)
		{
			made.RemoveAll(go => go == null);
			switch (n)
			{
				case 0: Menu(); break;
				case 1: Race(false); break;
				case 3: Loader(); break;
				case 4: Race(true); break;
			}
		}

		/// <summary>The host's objects, live ones only, destroyed ones dropped.</summary>
		public static List<GameObject> Made()
		{
			made.RemoveAll(go => go == null);
			return made;
		}

		public static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0)
		{
			GameObject go = new GameObject(name);
			go.tag = tag;
			if (parent != null) go.transform.SetParent(parent.transform);
			go.transform.localPosition = new Vector3(x, y, 0);
			made.Add(go);
			return go;
		}

		// An audio source with the blank clip it had in the inspector.
		static AudioSource Source(GameObject go, string clip)
		{
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = (AudioClip)Inspector.Placeholder(typeof(AudioClip), clip);
			return source;
		}

		static GameObject MainCamera()
		{
			GameObject camera = Make("Main Camera", "MainCamera");
			camera.AddComponent<Camera>();
			return camera;
		}

		// The music, muted by the Music pref; SoundController also runs the menu's music (scene 0).
		static void Music()
		{
			GameObject sound = Make("SoundControlle");
			AudioSource music = Source(sound, "MainMusic");
			Inspector.Add<SoundController>(sound, s => s.MainMusic = music);
		}

		/// <summary>
		/// 0: GameData first (its Start seeds or loads the save before GameGUI reads it; on a return
		/// to the menu this copy finds the kept one and destroys itself), then the camera with the menu.
		/// </summary>
		static void Menu()
		{
			GameObject data = Make("GameData");
			Inspector.Add<GameData>(data);

			GameObject camera = MainCamera();
			AudioSource buttons = Source(camera, "ButtonSound");
			Inspector.Add<GameGUI>(camera, g => g.ButtonSound = buttons);

			Music();
		}

		/// <summary>3: the loading screen, which loads the scene in the pref LevelLoad.</summary>
		static void Loader()
		{
			GameObject camera = MainCamera();
			Inspector.Add<LoaderGUI>(camera);
		}

		/// <summary>
		/// 1 and 4: camera with the track (MyTerrain makes the "Ground" object in its Awake), manager,
		/// music, gates, spawn point, touch buttons, the player's bike, and online the opponent's.
		/// </summary>
		static void Race(bool online)
		{
			// The music's Start clears its play flag, so it comes before the track's, which sets it.
			Music();

			GameObject camera = MainCamera();
			Inspector.Add<MyTerrain>(camera);
			Inspector.Add<MRGReader>(camera, r => r.mrg = new UnityEngine.Object { name = "levels.mrg" });
			CamController follow = Inspector.Add<CamController>(camera);

			// The hit sounds sit on the ground the bike's parts hit (WorldSoundControl reads the
			// hitting part's tag); the camera's values are set once the bike is built.
			GameObject ground = GameObject.Find("Ground");
			AudioSource hit = Source(ground, "_hit"), hit2 = Source(ground, "_hit2"), hitShlem = Source(ground, "_hitShlem");
			Inspector.Add<WorldSoundControl>(ground, w =>
			{
				w._hit = hit;
				w._hit2 = hit2;
				w._hitShlem = hitShlem;
			});

			GameObject start = Gate("Start");
			GameObject finish = Gate("Finish");
			GameObject manager = Make("Manager");
			Inspector.Add<GameInfo>(manager, g =>
			{
				g.Start_Pos = start;
				g.Finish_Pos = finish;
			});
			Inspector.Add<GUIController>(manager);

			// R puts the bike back where setBikerOnStart stands it: on the start gate, 1.2 up.
			GameObject spawn = Make("SpawnPoint", "Untagged", start, 0, 1.2f);
			GameObject trace = Make("Trace");
			TraceController traceController = Inspector.Add<TraceController>(trace, t => t.spawnPoint = spawn.transform);

			Buttons();

			GameObject moto = Bike();
			follow.unit = moto;
			follow.Trace = traceController;

			if (online) Enemy();
		}

		static GameObject Gate(string name)
		{
			GameObject gate = Make(name);
			gate.AddComponent<BoxCollider2D>();
			Inspector.Add<TriggerActiove>(gate);
			return gate;
		}

		/// <summary>
		/// The touch buttons (screen pixels, y up): Up and Down tilt on the left, Left brakes and Right
		/// drives on the right; each pair disables its partner through sbtn.
		/// </summary>
		static void Buttons()
		{
			SButtonCS up = Button("Up", 40, 260);
			SButtonCS down = Button("Down", 40, 40);
			SButtonCS left = Button("Left", 1460, 40);
			SButtonCS right = Button("Right", 1680, 40);
			up.sbtn = down;
			down.sbtn = up;
			left.sbtn = right;
			right.sbtn = left;
		}

		static SButtonCS Button(string name, float x, float y)
		{
			GameObject button = Make(name);
			GUITexture texture = button.AddComponent<GUITexture>();
			texture.pixelInset = new Rect(x, y, 200, 200);
			SButtonCS s = Inspector.Add<SButtonCS>(button);
			texture.texture = s.upState;
			return s;
		}

		/// <summary>
		/// The bike's weights, which MotoBuilder puts on the bodies in the editor: the wheels 4 and
		/// 5 as Controller2D resets them when the brake is let go, the hull twice the back wheel, as
		/// braking pulls a wheel toward half the hull's mass.
		/// </summary>
		static readonly MotoBuilder.WheightGroup Weights = new MotoBuilder.WheightGroup
		{
			HullWeight = 10f,
			ChepWeight = 1f,
			DamperWeight = 1f,
			FWheelWeight = 4f,
			BWheelWeight = 5f
		};

		/// <summary>
		/// The player's bike. The wheels and the rider's head sit four levels under "Moto", where
		/// DeatractMoto and BikerCollision look for the tag:
		///   Moto [Moto]: Rigidbody2D (hull), GroundingTest, Controller2D, MotoBuilder, MotoSoundController, 6 AudioSource
		///     Chassis / Suspension / FrontWhellPivot: Rigidbody2D, DamperJoint2D (+ its SliderJoint2D, SpringJoint2D)
		///                             / FrontWheel [FrontWheel]: Rigidbody2D, CircleCollider2D, HingeJoint2D, Wheel2D, DeatractMoto, GroundingTest, AudioSource
		///                               / FrontWheelSprite: SpriteRenderer, SetWheelMoto
		///                        / Chep: Rigidbody2D, HingeJoint2D
		///                             / BackWheel [Fin]: as FrontWheel / BackWheelSprite
		///             / LLegPivot, RLegPivot, HandsPivot, BodyPivotA, BodyPivotB, BodyPivotC
		///     Biker: BikerController, Animation / Rider / Body, LLeg, RLeg, LHand, RHand: Rigidbody2D, HingeJoint2D
		///                                         Body / Head [Shlem]: Rigidbody2D, CircleCollider2D, BikerCollision, 2 AudioSource
		/// </summary>
		static GameObject Bike()
		{
			GameObject moto = Make("Moto", "Moto");
			Rigidbody2D hull = Body(moto, Weights.HullWeight);

			GameObject chassis = Make("Chassis", "Untagged", moto);
			GameObject suspension = Make("Suspension", "Untagged", chassis);

			GameObject damper = Make("FrontWhellPivot", "Untagged", suspension, 1.4f, -0.4f);
			Rigidbody2D damperBody = Body(damper, Weights.DamperWeight);
			Inspector.Add<DamperJoint2D>(damper, d =>
			{
				d.ConnectedRigidBody = hull;
				d.ApplyInPlay = true;
			});

			GameObject chep = Make("Chep", "Untagged", suspension, -0.6f, -0.4f);
			Rigidbody2D chepBody = Body(chep, Weights.ChepWeight);
			chep.AddComponent<HingeJoint2D>().connectedBody = hull;

			GameObject front = Wheel("FrontWheel", "FrontWheel", damper, 0.35f, -0.8f, Weights.FWheelWeight);
			GameObject back = Wheel("BackWheel", "Fin", chep, -1.03f, -0.8f, Weights.BWheelWeight);
			Crash(front, moto, damper, chep);
			Crash(back, moto, chep, damper);
			foreach (GameObject part in new[] { moto, front, back }) Inspector.Add<GroundingTest>(part, g => g.terrainTag = "Ground");

			GameObject lLegPivot = Make("LLegPivot", "Untagged", chassis, -0.1f, 0.2f);
			GameObject rLegPivot = Make("RLegPivot", "Untagged", chassis, 0.1f, 0.2f);
			GameObject handsPivot = Make("HandsPivot", "Untagged", chassis, 0.8f, 0.9f);
			GameObject bodyPivotA = Make("BodyPivotA", "Untagged", chassis, -0.3f, 1.1f);
			GameObject bodyPivotB = Make("BodyPivotB", "Untagged", chassis, 0f, 1.2f);
			GameObject bodyPivotC = Make("BodyPivotC", "Untagged", chassis, 0.3f, 1.1f);

			GameObject biker = Make("Biker", "Untagged", moto);
			Animation animation = biker.AddComponent<Animation>();
			GameObject rider = Make("Rider", "Untagged", biker);
			GameObject body = Make("Body", "Untagged", rider, 0f, 1.2f);
			HingeJoint2D bodyJoint = Limb(body);
			HingeJoint2D lLeg = Limb(Make("LLeg", "Untagged", rider, -0.1f, 0.5f));
			HingeJoint2D rLeg = Limb(Make("RLeg", "Untagged", rider, 0.1f, 0.5f));
			HingeJoint2D lHand = Limb(Make("LHand", "Untagged", rider, 0.5f, 1.1f));
			HingeJoint2D rHand = Limb(Make("RHand", "Untagged", rider, 0.6f, 1.1f));

			GameObject head = Make("Head", "Shlem", body, 0f, 0.6f);
			head.AddComponent<Rigidbody2D>();
			head.AddComponent<CircleCollider2D>().radius = 0.25f;
			AudioSource dead = Source(head, "Dead"), dead2 = Source(head, "Dead2");
			Inspector.Add<BikerCollision>(head, c =>
			{
				c.Dead = dead;
				c.Dead2 = dead2;
			});

			Inspector.Add<BikerController>(biker, c =>
			{
				c.LLeg = lLeg;
				c.RLeg = rLeg;
				c.LHand = lHand;
				c.RHand = rHand;
				c.Body = bodyJoint;
				c.LLegPivot = lLegPivot;
				c.RLegPivot = rLegPivot;
				c.HandsPivot = handsPivot;
				c.BodyPivotA = bodyPivotA;
				c.BodyPivotB = bodyPivotB;
				c.BodyPivotC = bodyPivotC;
			});

			Rigidbody2D frontBody = front.GetComponent<Rigidbody2D>(), backBody = back.GetComponent<Rigidbody2D>();
			Inspector.Add<MotoBuilder>(moto, m =>
			{
				m.Hull = hull;
				m.Chep = chepBody;
				m.Damper = damperBody;
				m.FWheel = frontBody;
				m.BWheel = backBody;
				m.wheightGroup = Weights;
				m.FullWeight = Weights.HullWeight + Weights.ChepWeight + Weights.DamperWeight + Weights.FWheelWeight + Weights.BWheelWeight;
			});
			Inspector.Add<Controller2D>(moto, c =>
			{
				c.BikerAnim = animation;
				c.Hull = hull;
				c.Cheap = chepBody;
				c.Demper = damperBody;
				c.BackWheel = backBody;
				c.FrontWheel = frontBody;
			});

			AudioSource start = Source(moto, "MotoSoundStart"), stop = Source(moto, "MotoSoundStop"), acel = Source(moto, "MotoSoundAcel");
			AudioSource downAcel = Source(moto, "MotoSoundDownAcel"), nonAcel = Source(moto, "MotoSoundNonAcel"), stableAcel = Source(moto, "MotoSoundStableAcel");
			Inspector.Add<MotoSoundController>(moto, s =>
			{
				s.MotoSoundStart = start;
				s.MotoSoundStop = stop;
				s.MotoSoundAcel = acel;
				s.MotoSoundDownAcel = downAcel;
				s.MotoSoundNonAcel = nonAcel;
				s.MotoSoundStableAcel = stableAcel;
			});
			return moto;
		}

		// A wheel on its axle, its hinge to the part that holds it, and the sprite SetWheelMoto sets.
		static GameObject Wheel(string name, string tag, GameObject holder, float x, float y, float mass)
		{
			GameObject wheel = Make(name, tag, holder, x, y);
			Body(wheel, mass);
			wheel.AddComponent<CircleCollider2D>();
			wheel.AddComponent<HingeJoint2D>().connectedBody = holder.GetComponent<Rigidbody2D>();
			Inspector.Add<Wheel2D>(wheel);
			WheelSprite(wheel, name + "Sprite");
			return wheel;
		}

		// The crash on a hard hit: the wheel's own joint, MainPivot (the part holding it) and the
		// force above which a hit breaks it, as MotoBuilder's default DetractForce.
		static void Crash(GameObject wheel, GameObject moto, GameObject mainPivot, GameObject backMainPivot)
		{
			AudioSource crash = Source(wheel, "crash");
			Inspector.Add<DeatractMoto>(wheel, d =>
			{
				d.crash = crash;
				d.detected = 20f;
				d.Main = moto;
				d.MainPivot = mainPivot;
				d.BackMainPivot = backMainPivot;
			});
		}

		static Rigidbody2D Body(GameObject go, float mass)
		{
			Rigidbody2D body = go.AddComponent<Rigidbody2D>();
			body.mass = mass;
			return body;
		}

		static HingeJoint2D Limb(GameObject limb)
		{
			limb.AddComponent<Rigidbody2D>();
			return limb.AddComponent<HingeJoint2D>();
		}

		/// <summary>
		/// SetWheelMoto's wheel table: one entry per wheel of the data file's GameData._WheelData (the
		/// pref Wheel indexes it), named as that wheel, with blank sprites.
		/// </summary>
		static void WheelSprite(GameObject wheel, string name)
		{
			GameObject sprite = Make(name, "Untagged", wheel);
			sprite.AddComponent<SpriteRenderer>();
			Inspector.Add<SetWheelMoto>(sprite, s =>
			{
				List<SetWheelMoto.Wheels> wheels = new List<SetWheelMoto.Wheels>();
				JsonElement data = Inspector.Values("GameData");
				JsonElement table;
				if (data.ValueKind == JsonValueKind.Object && data.TryGetProperty("_WheelData", out table))
				{
					foreach (JsonElement entry in table.EnumerateArray())
					{
						JsonElement wheelName;
						wheels.Add(new SetWheelMoto.Wheels
						{
							name = entry.TryGetProperty("Name", out wheelName) ? wheelName.GetString() : "",
							FrontWheel = (Sprite)Inspector.Placeholder(typeof(Sprite), "FrontWheel"),
							BackWheel = (Sprite)Inspector.Placeholder(typeof(Sprite), "BackWheel")
						});
					}
				}
				s.wheels = wheels.ToArray();
			});
		}

		/// <summary>
		/// The opponent's bike in an online race, as ClientScript.UpdateTransform turns its wheels:
		/// child 0 / 0 / 0 / 0 and child 1 / 0 / 0.
		///   Enemy [Enemy]: Rigidbody2D
		///     EnemyFront / EnemySuspension / EnemyFrontWhellPivot / EnemyFrontWheel [FrontWheel] / EnemyFrontWheelSprite: SpriteRenderer, SetWheelMoto
		///     EnemyBack / EnemyChep / EnemyBackWheel [Fin] / EnemyBackWheelSprite: SpriteRenderer, SetWheelMoto
		/// </summary>
		static void Enemy()
		{
			GameObject enemy = Make("Enemy", "Enemy");
			enemy.AddComponent<Rigidbody2D>();
			GameObject frontArm = Make("EnemyFront", "Untagged", enemy);
			GameObject suspension = Make("EnemySuspension", "Untagged", frontArm);
			GameObject pivot = Make("EnemyFrontWhellPivot", "Untagged", suspension, 1.4f, -0.4f);
			GameObject front = Make("EnemyFrontWheel", "FrontWheel", pivot, 0.35f, -0.8f);
			WheelSprite(front, "EnemyFrontWheelSprite");

			GameObject backArm = Make("EnemyBack", "Untagged", enemy);
			GameObject chep = Make("EnemyChep", "Untagged", backArm, -0.6f, -0.4f);
			GameObject back = Make("EnemyBackWheel", "Fin", chep, -1.03f, -0.8f);
			WheelSprite(back, "EnemyBackWheelSprite");
		}
	}
}
