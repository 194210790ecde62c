// What every test shares: a fresh engine with the example's two scenes, PlayerPrefs in a file of
// its own, and the moves a user makes (buttons, taps on what is on screen, waiting). Every test
// ends by checking that no script threw.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable
{
	protected readonly string prefsFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected Game()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefsFile);
		Host.Reset();
		Host.AddLevel(0, Scenes.Level0);
		Host.AddLevel(1, Scenes.Level1);
		Host.Platform = RuntimePlatform.Android;
		UnityEngine.Random.seed = 7;
		PaymentSDK.getInstance.answerPaid = false;
		playerstate.withoutHurtedShield = playerstate.doubleScore = playerstate.canAlwaysFire = 0;
	}

	public void Dispose()
	{
		System.IO.File.Delete(prefsFile);
		Assert.Equal(0, Host.Exceptions);
	}

	protected static void Menu() { Host.LoadLevel(1); Host.Run(0.5f); }

	/// <summary>Play, start, then the 3-2-1 panel's four seconds.</summary>
	protected static void StartRound()
	{
		Menu();
		Send("UIManager", "gamePlay");
		Send("UIManager", "beforePlayCha");
		Host.Run(4.1f);
	}

	/// <summary>What an NGUI button does, then one frame.</summary>
	protected static void Send(string obj, string method)
	{
		GameObject.Find(obj).SendMessage(method, SendMessageOptions.DontRequireReceiver);
		Host.Frame();
	}

	protected static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }
	protected static gunfire Gun { get { return SceneManager.self.player.GetComponentInChildren<gunfire>(); } }
	protected static Camera Cam { get { return SceneManager.self.player.GetComponentInChildren<Camera>(); } }
	protected static Vector3 PanelPos(string name) { return GameObject.Find("UI Root (2D)/Anchor/" + name).transform.localPosition; }

	/// <summary>A tap where the world point shows on screen.</summary>
	protected static void TapAt(Vector3 world)
	{
		Vector3 p = Cam.WorldToScreenPoint(world);
		Host.Tap(p.x, p.y);
		Host.Frame();
	}

	/// <summary>Centre of a collider in the world.</summary>
	protected static Vector3 Centre(Component c) { return c.transform.TransformPoint((c.GetComponent<BoxCollider>()).center); }

	/// <summary>Runs frames until the condition holds (at most the given seconds).</summary>
	protected static bool Until(Func<bool> condition, float seconds)
	{
		for (int n = (int)(seconds * 60); n > 0; n--) { if (condition()) return true; Host.Frame(); }
		return condition();
	}

	/// <summary>The first thing the gun's ray meets at the screen point of a world point.</summary>
	protected static Collider FirstHit(Vector3 world)
	{
		var hits = Physics.RaycastAll(Cam.ScreenPointToRay(Cam.WorldToScreenPoint(world)), 100, (1 << 10) | (1 << 11) | (1 << 14));
		return hits.OrderBy(h => h.distance).Select(h => h.collider).FirstOrDefault();
	}

	/// <summary>A spawned zombie whose given collider the gun's ray reaches first.</summary>
	protected static ZombieDamageReceiver Visible(Func<ZombieDamageReceiver, bool> which, string part = null)
	{
		return UnityEngine.Object.FindObjectsOfType<ZombieDamageReceiver>().FirstOrDefault(z => !z.isDead && which(z) && Cam.WorldToScreenPoint(z.transform.position).z > 0
			&& FirstHit(Aim(z, part)) == (part == null ? z.GetComponent<BoxCollider>() : z.transform.FindChild(part).GetComponent<BoxCollider>()));
	}

	protected static Vector3 Aim(ZombieDamageReceiver z, string part) { return part == null ? Centre(z) : Centre(z.transform.FindChild(part)); }

	/// <summary>Plays until a zombie of this kind stands in the open, with zombies made certain to spawn.</summary>
	protected static ZombieDamageReceiver WaitFor(Func<ZombieDamageReceiver, bool> which, string part = null, float seconds = 60)
	{
		ZombieDamageReceiver found = null;
		Until(() => { playerstate.zombieCreateProbability = 100; playerstate.specialCreateProbability = 100; return (found = Visible(which, part)) != null; }, seconds);
		Assert.NotNull(found);
		return found;
	}
}
