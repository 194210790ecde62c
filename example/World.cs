// The example's level-1 world: the nine maps of route sections, the zombie, knife, box and
// branch-sign prefabs and their effects, all built in code with blank art (Scenes.Level1 calls
// World.Build). Layers and tags: 10 shootable, 11 knife throwers, 14 floor, boxes, pickups,
// sign and knives.
using UnityEngine;

public static class World
{
	/// <summary>
	/// With EYE 0, route points sit level with the floor top at y 0.
	/// </summary>
	const float EYE = 0f;            // height of the player's route points above the floor
	const float LENGTH = 30f;        // a section runs along its local +Z from 0 to LENGTH
	// One letter per zombietype (the index): H hostage, P pop-up (nofire), T knife thrower,
	// M mouse, C chicken holder (thrower), S shield, B bat, D two-knife thrower.
	const string Roles = "HPTTTTPTTTMTCSTBD";
	static readonly System.Type[] Scripts = {
		typeof(renzhi1), typeof(guaiwu1), typeof(guaiwu2), typeof(guaiwu3), typeof(guaiwu4),
		typeof(guaiwu5), typeof(guaiwu6), typeof(guaiwu7), typeof(guaiwu8), typeof(guaiwu9),
		typeof(guaiwu1), typeof(guaiwu11), typeof(guaiwu12), typeof(guaiwu13), typeof(guaiwu14),
		typeof(guaiwu1), typeof(guaiwu16) };
	/// <summary>
	/// Box relies on this order: indices 0 and 1 get InBoxSkill, and indices 5 and 6 get moneyBox.
	/// </summary>
	static readonly string[] Pickups = { "ammo", "doubleScore", "shield", "bomb", "medicine", "money", "bigmoney" };

	/// <summary>
	/// The helpers share this state; Build sets it, so Build must run before any of them.
	/// </summary>
	static Transform holder;
	static GameObject player;
	static Camera cam;
	static SceneManager sm;
	static GameObject thunderbolt, arrowbase, particles, knifehit, headMark, knifeMark;
	static Rigidbody knife;
	static int markerCount;

	public static void Build(SceneManager manager, GameObject thePlayer)
	{
		sm = manager;
		player = thePlayer;
		cam = player.GetComponentInChildren<Camera>();
		// markerCount restarts at 0 on each Build, so zombie types follow the same cycle every
		// time.
		markerCount = 0;
		if (sm.player == null) sm.player = player;
		var hold = new GameObject("WorldPrefabs");
		// Prefab parents everything under this inactive holder. The prefabs are therefore inactive
		// in the hierarchy, and Target skips them.
		hold.SetActive(false);
		holder = hold.transform;

		// Effects are built first because Zombie reads headMark, thunderbolt, arrowbase, particles
		// and knife.
		BuildEffects();
		sm.zombies = new GameObject[Roles.Length];
		for (int t = 0; t < Roles.Length; t++) sm.zombies[t] = Zombie(t);
		// Box slot 0 is the money box and slot 1 the crate.
		sm.box = new[] { Box("Money", 0.8f), Box("xiangzi", 1f) };
		sm.chooseLR = Sign();
		sm.chooseLRTexture = new Texture[9];
		for (int i = 0; i < 9; i++) sm.chooseLRTexture[i] = new Texture();
		sm.skyBoxMaterial = new[] { new Material(), new Material() };
		sm.aaParentBox = new GameObject("aaParentBox");
		sm.bbParentBox = new GameObject("bbParentBox");
		sm.zombiesParent = new GameObject("zombiesParent").transform;

		sm.madScene = new GameObject[9];
		for (int m = 0; m < 9; m++) {
			// Maps sit 200 apart from x 1000, so map8 is at x 2600. Even maps get 3 sections and
			// odd maps get 4. Only the last section of each map carries the branch points.
			var map = Go("map" + m, null, V(1000 + 200 * m, 0, 0));
			int n = 3 + m % 2;
			for (int s = 1; s <= n; s++) Section(map.transform, m, s, s == n);
			sm.madScene[m] = map;
		}
	}

	// ---- small helpers ----
	static Vector3 V(float x, float y, float z) { return new Vector3(x, y, z); }

	/// <summary>
	/// Unlike Scenes.Make, this sets the layer explicitly (0 by default) instead of copying the
	/// parent's. It also gives a yaw-only rotation.
	/// </summary>
	static GameObject Go(string name, Transform parent, Vector3 pos, int layer = 0, string tag = null, float yaw = 0)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = pos;
		go.transform.localRotation = Quaternion.Euler(0, yaw, 0);
		go.layer = layer;
		if (tag != null) go.tag = tag;
		return go;
	}

	static GameObject Prefab(string name, int layer = 0, string tag = null) { return Go(name, holder, Vector3.zero, layer, tag); }

	static BoxCollider Col(GameObject go, Vector3 center, Vector3 size)
	{
		var b = go.AddComponent<BoxCollider>();
		b.center = center;
		b.size = size;
		return b;
	}

	// A collider the gun's ray passes through (one point of penetration).
	static GameObject Part(string name, Transform parent, Vector3 pos, Vector3 size, int layer, string tag = null)
	{
		var go = Go(name, parent, pos, layer, tag);
		Col(go, Vector3.zero, size);
		go.AddComponent<BulletPenetration>().penetrateValue = 1;
		return go;
	}

	static Animation Anim(GameObject go, params string[] clips)
	{
		var a = go.AddComponent<Animation>();
		// Every clip is one second long.
		foreach (var c in clips) a.AddClip(new AnimationClip { length = 1f }, c);
		return a;
	}

	static GameObject Effect(string name)
	{
		var go = Prefab(name);
		go.AddComponent<ParticleSystem>().duration = 1f;
		go.AddComponent<CFX_AutoDestructShuriken>();
		return go;
	}

	static GameObject MeshObj(string name, Transform parent, Vector3 pos)
	{
		var go = Go(name, parent, pos);
		// A unit quad in the z = 0 plane: four vertices and two triangles.
		var mesh = new Mesh { vertices = new[] { V(0, 0, 0), V(1, 0, 0), V(0, 1, 0), V(1, 1, 0) }, triangles = new[] { 0, 2, 1, 2, 3, 1 } };
		go.AddComponent<MeshFilter>().sharedMesh = mesh;
		go.AddComponent<MeshRenderer>().material = new Material();
		return go;
	}

	// Inactive fragments: pieces fly apart (breakout) and the whole removes itself (suipianBox).
	static void Fragments(Transform parent)
	{
		var sp = Go("suipian", parent, Vector3.zero, 14);
		sp.AddComponent<AudioSource>();
		sp.AddComponent<suipianBox>().suilie = new AudioClip();
		for (int i = 0; i < 4; i++) {
			// Integer division stacks the four pieces in two rows: pieces 0 and 1 at y 0.3, x -0.2
			// and 0.2; pieces 2 and 3 at y 0.7.
			var piece = Go("piece" + i, sp.transform, V(i % 2 * 0.4f - 0.2f, 0.3f + i / 2 * 0.4f, 0), 14, "box");
			// Piece colliders start disabled.
			Col(piece, Vector3.zero, V(0.3f, 0.3f, 0.3f)).enabled = false;
			piece.AddComponent<Rigidbody>();
			piece.AddComponent<breakout>();
		}
		// The fragment group starts inactive under its owner.
		sp.SetActive(false);
	}

	// ---- effect and UI-mark prefabs ----
	static void BuildEffects()
	{
		thunderbolt = Effect("thunderbolt");
		thunderbolt.AddComponent<CFX2_AutoRotate>();
		knifehit = Effect("knifehit");
		knifehit.AddComponent<CFX_Demo_RandomDir>();
		arrowbase = Prefab("arrowbase");
		arrowbase.AddComponent<CFX_AutodestructWhenNoChildren>();
		Go("arrow", arrowbase.transform, Vector3.zero).AddComponent<tracer>();
		particles = Prefab("particles");
		particles.AddComponent<Rigidbody>().useGravity = true;
		Col(particles, Vector3.zero, V(0.2f, 0.2f, 0.2f));
		particles.AddComponent<bombcollision>().explosionPrefab = Effect("explosion").transform;
		headMark = Mark("headshot");
		knifeMark = Mark("daoba");

		// Knives are on layer 14 with the tag "knife", and their rigidbody ignores gravity.
		var k = Prefab("knife", 14, "knife");
		Col(k, Vector3.zero, V(0.3f, 0.3f, 0.6f));
		knife = k.AddComponent<Rigidbody>();
		knife.useGravity = false;
		k.AddComponent<AudioSource>();
		var fly = k.AddComponent<Flyknife>();
		fly.daoba = knifeMark;
		fly.knifehit = knifehit;
		fly.player = player;
		fly.cam = cam;
		fly.collisonsound = new[] { new AudioClip(), new AudioClip() };
		Go("blade", k.transform, Vector3.zero).AddComponent<knifeRotate>();
	}

	// A UI mark under the gun or tips panel that removes itself after a second (daoba).
	static GameObject Mark(string name)
	{
		// Marks use layer 5, the UI root's layer, with a 64-wide sprite.
		var go = Prefab(name, 5);
		go.AddComponent<UISprite>().width = 64;
		go.AddComponent<daoba>();
		return go;
	}

	// ---- zombies ----
	static GameObject Zombie(int type)
	{
		char role = Roles[type];
		// T, C and D throw knives and go on layer 11. Every other role goes on layer 10.
		bool thrower = role == 'T' || role == 'C' || role == 'D';
		int layer = thrower ? 11 : 10;
		// The mouse is 0.6 tall and the rest 1.8; the bat's body starts 1.5 up.
		float h = role == 'M' ? 0.6f : 1.8f, y0 = role == 'B' ? 1.5f : 0f;
		var z = Prefab("zombie" + type, layer);
		var guaiwu = Go("guaiwu", z.transform, Vector3.zero, layer);
		Anim(guaiwu, "idle", "attack1", "attack2", "jump", "walk", "a");
		var script = guaiwu.AddComponent(Scripts[type]);
		z.AddComponent<Rigidbody>().useGravity = false;
		z.AddComponent<AudioSource>();
		// The body box fills the lower 80% of the height and the head box the top 20%. For h 1.8
		// and y0 0, the body spans y 0 to 1.44 around 0.72, and the head spans 1.44 to 1.8 around
		// 1.62.
		Col(z, V(0, y0 + h * 0.4f, 0), V(0.8f, h * 0.8f, 0.6f));
		z.AddComponent<BulletPenetration>().penetrateValue = 1;
		Part("head", z.transform, V(0, y0 + h * 0.9f, 0), V(0.4f, h * 0.2f, 0.4f), layer, "head");

		var r = z.AddComponent<ZombieDamageReceiver>();
		r.player = player.transform;
		// The mouse gets 50 hit points and every other role 100.
		r.hitPoints = role == 'M' ? 50 : 100;
		// P and B do not fire and D fires twice. All other roles, including H, M and S, get
		// onefire.
		r.myStye = role == 'P' || role == 'B' ? Zombiestye.nofire : role == 'D' ? Zombiestye.doublefire : Zombiestye.onefire;
		// zombieID is 1 for the hostage, 2 for the mouse and 0 otherwise.
		r.zombieID = role == 'H' ? 1 : role == 'M' ? 2 : 0;
		r.isBianfu = role == 'B';
		r.headshotted = headMark;
		r.thunderbolt = thunderbolt;
		r.arrowbase = arrowbase;
		r.particles = particles;
		r.appearSound = new AudioClip();
		r.deathSound = new AudioClip();

		if (thrower) {
			var tk = z.AddComponent<throwknife>();
			// The two throw points mirror each other at x ±0.4, 1.5 up.
			tk.knifepoint = Go("knifepoint", z.transform, V(0.4f, 1.5f, 0.4f), layer).transform;
			tk.knifepoint_1 = Go("knifepoint_1", z.transform, V(-0.4f, 1.5f, 0.4f), layer).transform;
			tk.knife = knife;
			tk.player = player.transform;
			tk.throwSound = new AudioClip();
		}
		if (role == 'C') {
			var g12 = (guaiwu12)script;
			g12.a_life_chicken = Chicken(z.transform);
			g12.chicken_point = Go("chicken_point", z.transform, V(0.8f, 0, 0.5f)).transform;
			g12.chicken_parent = sm.zombiesParent;
		}
		if (role == 'H') {
			var rz = (renzhi1)script;
			rz.hongxin = Go("hongxin", guaiwu.transform, V(0, 2, 0)).AddComponent<ParticleSystem>();
			rz.besave = new AudioClip();
		}
		if (role == 'S') Part("dunpai", guaiwu.transform, V(0, 1, 0.45f), V(0.9f, 1.2f, 0.1f), 10, "dunpai");
		if (role == 'B') {
			var bat = z.AddComponent<BianFu>();
			bat.bianfuPS = Go("bianfuPS", z.transform, V(0, y0, 0));
			bat.bianfuPS.AddComponent<ParticleSystem>();
			bat.bianfuPS.SetActive(false);
			bat.bianfuSound = new AudioClip();
		}
		// Every GameObject field of the animation script still unset gets a child of that name.
		foreach (var f in script.GetType().GetFields())
			if (f.FieldType == typeof(GameObject) && f.GetValue(script) == null)
				f.SetValue(script, Go(f.Name, guaiwu.transform, V(0, 1, 0), layer));
		if (role == 'H') {
			// The lock and the coin bone belong to the bound pose, hidden once the hostage is saved.
			var bound = ((renzhi1)script).beijiuqian.transform;
			Part("lock", bound, V(0, 0.1f, 0.4f), V(0.4f, 0.4f, 0.2f), layer, "hostagelock");
			Part("Bone006", bound, V(0.35f, -0.5f, 0.4f), V(0.25f, 0.25f, 0.2f), layer, "hostagelock");
			Anim(((renzhi1)script).beijiuhou, "idle");
		}
		if (role == 'C') Part("chickenbox", ((guaiwu12)script).chicken_1.transform, V(0.6f, 0, 0.4f), V(0.4f, 0.4f, 0.4f), 10, "chicken");
		Fragments(z.transform);
		return z;
	}

	// The live chicken a chicken holder lets go: an inactive child copied by guaiwu12.play_4.
	static GameObject Chicken(Transform parent)
	{
		// The chicken is on layer 10 with the "chicken" tag, and its capsule spans y 0 to 0.6.
		var c = Go("chicken", parent, Vector3.zero, 10, "chicken");
		var body = Go("body", c.transform, Vector3.zero, 10);
		Anim(body, "idle", "jump");
		var cc = c.AddComponent<CharacterController>();
		cc.center = V(0, 0.3f, 0);
		cc.radius = 0.3f;
		cc.height = 0.6f;
		Part("chickenbox", c.transform, V(0, 0.3f, 0), V(0.5f, 0.5f, 0.5f), 10, "chicken");
		c.AddComponent<AudioSource>();
		var d = c.AddComponent<chickenDamageReceiver>();
		d.player = player.transform;
		d.chickenChildern = body;
		d.chickengegege = new AudioClip();
		// The chicken starts inactive under its holder.
		c.SetActive(false);
		return c;
	}

	// ---- boxes and the branch sign ----
	static GameObject Box(string name, float size)
	{
		var root = Prefab(name);
		root.AddComponent<destroyBox>();
		// Centring the cube at half its size puts its bottom on the root's origin: the 0.8 money
		// box spans y 0 to 0.8.
		Col(Go(name, root.transform, Vector3.zero, 14, "box"), V(0, size / 2, 0), V(size, size, size));
		var items = new GameObject[Pickups.Length];
		for (int i = 0; i < Pickups.Length; i++) {
			// All seven pickups share one spot 0.6 up and start inactive.
			items[i] = Go(Pickups[i], root.transform, V(0, 0.6f, 0), 14, "inbox");
			Col(items[i], Vector3.zero, V(0.6f, 0.6f, 0.6f));
			if (i >= 5) items[i].AddComponent<moneyBox>();
		}
		for (int i = 0; i < 2; i++) {
			var skill = items[i].AddComponent<InBoxSkill>();
			skill.maincam = cam.transform;
			// The two skill pickups point at each other: ammo's next is doubleScore, and
			// doubleScore's next is ammo.
			skill.nextInbox = items[1 - i];
		}
		foreach (var it in items) it.SetActive(false);
		Fragments(root.transform);
		return root;
	}

	static GameObject Sign()
	{
		var lr = Prefab("chooseLR", 14);
		// The sign's 3 by 2 by 1 box sits 1.6 up, level with the board child.
		Col(lr, V(0, 1.6f, 0), V(3, 2, 1));
		lr.AddComponent<chooseLRrotate>().player = player.transform;
		lr.AddComponent<CFX2_AutoRotate>().speed = V(0, 45, 0);   // turns the two faces
		var muban = Go("muban", lr.transform, V(0, 1.6f, 0), 14);
		muban.AddComponent<MeshFilter>().mesh = new Mesh();
		muban.AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
		return lr;
	}

	// ---- route sections ----
	static void Section(Transform map, int m, int s, bool last)
	{
		// Sections are 60 apart along x inside their map.
		var root = Go("testscene" + s, map, V(60 * (s - 1), 0, 0));
		root.AddComponent<testsceneinfo>();
		var scene = Go("scene", root.transform, Vector3.zero);
		// A section gets 4 or 5 missions and 2 or 3 boxes. For example, m 0 and s 1 give 5
		// missions and 3 boxes.
		int missions = 4 + (m + s) % 2, boxes = 2 + s % 2;
		var info = scene.AddComponent<sceneinfo>();
		info.missionList = new int[missions];
		info.boxNums = boxes;
		Go("Startposition", scene.transform, V(0, EYE, 0));
		for (int k = 1; k <= missions; k++) {
			info.missionList[k - 1] = k;
			// Missions are spread evenly from z 4 to z 28: with 5 missions the step is 6 (4, 10,
			// 16, 22, 28), and with 4 it is 8. The count is at least 4, so missions - 1 is never
			// zero.
			Mission(scene.transform, k, 4 + (k - 1) * 24f / (missions - 1));
		}
		var boxs = Go("boxs", scene.transform, Vector3.zero);
		for (int i = 1; i <= boxes; i++)
			Go("box" + i, boxs.transform, V(i % 2 == 1 ? -3 : 3, 0, 2 + 7 * i), 0, null, 180)
				.AddComponent<boxinfo>().myStye = i % 2 == 0 ? Boxstye.Money : Boxstye.xiangzi;
		// The floor is 24 wide with its top at y 0. It runs 34 long from z -2 to 32, overhanging
		// the section by 2 at each end.
		Col(Go("floor", scene.transform, Vector3.zero, 14, "Floor"), V(0, -0.5f, LENGTH / 2), V(24, 1, LENGTH + 4));
		Go("end", root.transform, V(0, 0, LENGTH));
		Go("leftend", root.transform, V(-8, 0, LENGTH), 0, null, -90);
		Go("rightend", root.transform, V(8, 0, LENGTH), 0, null, 90);
		// Only a map's last section gets the sign spot and the Left and Right points.
		if (last) {
			Go("chooseLR", scene.transform, V(0, 0, LENGTH - 3));
			Go("Left", scene.transform, V(-3, EYE, LENGTH));
			Go("Right", scene.transform, V(3, EYE, LENGTH));
		}
		Decoration(root.transform, (m + s) % 4);
		// Each section starts inactive.
		root.SetActive(false);
	}

	// A mission: the point the player walks to and a chain of zombie markers ahead of it.
	static void Mission(Transform scene, int k, float z)
	{
		var mission = Go("mission" + k, scene, V(0, 0, z));
		var mi = mission.AddComponent<missioninfo>();
		// Waits cycle 2.5, 3 and 2 seconds for k = 1, 2, 3. Speed is 5 for odd k and 4 for even k.
		mi.waittime = 2 + k % 3 * 0.5f;
		mi.rotateSpeed = 2;
		mi.playerSpeed = 4 + k % 2;
		Go("endposition", mission.transform, V(0, EYE, 0));
		zombieinfo prev = null;
		// Odd missions get 3 markers and even ones 2.
		for (int j = 1; j <= 2 + k % 2; j++) {
			// markerCount runs across every map, so types cycle through all 17 roles in order.
			// Side alternates between +1 and -1. For marker 0 with j 1: type 0, side +1, and the
			// position is (-3, 0, 7).
			int type = markerCount % Roles.Length, side = (markerCount + j) % 2 * 2 - 1;
			var marker = Go("zombie" + j, mission.transform, V((markerCount * 5 % 7) - 3, 0, 6 + (markerCount * 3 + j) % 7), 0, null, 180);
			// The entry point is a same-named child, 2 to the side and 3 behind the marker.
			Go("zombie" + j, marker.transform, V(2 * side, 0, -3));   // where it walks in from
			var zi = marker.AddComponent<zombieinfo>();
			zi.zombietype = type;
			zi.zombieMoveTime = Roles[type] == 'P' ? 2f : 1.2f;
			zi.zombieStayTime = 3.5f;
			zi.nexttime = 1.2f;
			// Markers for the mouse and shield roles get isFanqi; every fourth marker gets
			// isjingxiang.
			zi.isFanqi = Roles[type] == 'M' || Roles[type] == 'S';
			zi.isjingxiang = markerCount % 4 == 3;
			// Each marker is linked to the next one in the same mission only.
			if (prev != null) prev.nextzombie = marker.transform;
			prev = zi;
			markerCount++;
		}
	}

	// Scene props: a shining object, a zombie prop playing "a", a walker playing "walk", and
	// a CombineMeshes object merging its two children's meshes.
	static void Decoration(Transform section, int kind)
	{
		// Each section gets one prop at (-6, 0, 15), of the kind (m + s) % 4.
		var pos = V(-6, 0, 15);
		if (kind == 0) MeshObj("shanshuo", section, pos).AddComponent<shanshuo>();
		if (kind == 1) Anim(Go("jiangshidong", section, pos), "a").gameObject.AddComponent<jiangshidong>();
		if (kind == 2) Anim(Go("test", section, pos), "walk").gameObject.AddComponent<test>();
		if (kind == 3) {
			var whole = MeshObj("CombineMeshes", section, pos);
			// The parent's quad is swapped for an empty mesh, and its two children sit 2 apart.
			whole.GetComponent<MeshFilter>().sharedMesh = new Mesh();
			MeshObj("cube1", whole.transform, V(0, 0, 0));
			MeshObj("cube2", whole.transform, V(2, 0, 0));
			whole.AddComponent<CombineMeshes>();
		}
	}
}
