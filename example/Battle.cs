/*
 * Builds one scene in the constructor: a camera, a hero per side, one button per item tied to the
 * S hero, and prefab objects registered with Resources. Do then turns each text line into a change
 * plus a span of engine frames, and prints the state. A set line only writes a static field and
 * runs no frame, so values set before the first other line are in place before any script wakes.
 * Main hands each line of standard input to Do until input ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does Unity's part: lays out the battle scene and the prefabs that the scripts load, then plays
/// it from commands, one a line, printing the state after each.
/// </summary>
public class Battle
{
	/// <summary>
	/// Indexed by (int)ItemEnum: the loop adds one button per value in Enum.GetValues order, 0 to
	/// 4, so press can look a button up by its item.
	/// </summary>
	public readonly List<ItemBtn> buttons = new List<ItemBtn>();
	private bool started;
	private int units;

	public Battle()
	{
		Engine.NewScene();
		// Against the camera's 500-pixel height, size 25 makes one pixel 0.1 world units around x
		// 30, so screen x 210 lands at world x 1.
		Camera cam = Battle.Make<Camera>("Main Camera");
		cam.orthographicSize = 25f;
		cam.transform.position = new Vector3(30f, 10f, -10f);
		CharecterBaseScript hero = Battle.Character("Leonidas", "S", 0f);
		Battle.Character("LeonidasE", "E", 50f);
		foreach (ItemEnum item in Enum.GetValues(typeof(ItemEnum)))
		{
			ItemBtn btn = Battle.Make<ItemBtn>(item + "Btn");
			btn.thisitem = item;
			btn.heroBase = hero;
			btn.UIButtonColorObj = btn.gameObject.AddComponent<UIButtonColor>();
			btn.labelcount = btn.gameObject.AddComponent<UILabel>();
			btn.ze = btn.gameObject.AddComponent<UIFilledSprite>();
			btn.bg = btn.gameObject.AddComponent<UISlicedSprite>();
			btn.gameObject.AddComponent<AudioSource>();
			this.buttons.Add(btn);
		}
		Resources.Add("sounds/drink", new AudioClip { name = "drink" });
		// Resources.Add takes each GameObject out of Engine.scene, so these prefab objects get no
		// frames; only copies made by Instantiate wake and update.
		Resources.Add("item/Boulder", Battle.Make<Boulder>("Boulder").gameObject);
		Resources.Add("item/pentagramRitual", Battle.Make<FurryScript>("pentagramRitual").gameObject);
		Resources.Add("item/SpartanSouls", Battle.Make<SpartanSoulsScript>("SpartanSouls").gameObject);
		StandByPrefab standby = Battle.Make<StandByPrefab>("StandByPrefab");
		standby.sdd = Battle.Make<standbyScript>("standby", standby.gameObject);
		standby.sdd.bg = standby.sdd.gameObject.AddComponent<tk2dSprite>();
		StandByCancelBtn cancel = standby.sdcancel = Battle.Make<StandByCancelBtn>("cancelBtn", standby.gameObject);
		cancel.gameObject.layer = 11;
		cancel.transform.localPosition = new Vector3(0f, 2f, 0f);
		cancel.gameObject.AddComponent<Collider>().size = new Vector3(2f, 2f, 1f);
		cancel.bg = cancel.gameObject.AddComponent<tk2dSprite>();
		cancel.l = Battle.Make<tk2dSprite>("l", cancel.gameObject);
		cancel.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "standbycancel" };
		Resources.Add("item/StandByPrefab", standby.gameObject);
		FierySoulScript fiery = Battle.Make<FierySoulScript>("FierySouls");
		fiery.f1 = Battle.Make<tk2dAnimatedSprite>("f1", fiery.gameObject);
		fiery.f2 = Battle.Make<tk2dAnimatedSprite>("f2", fiery.gameObject);
		fiery.f3 = Battle.Make<tk2dAnimatedSprite>("f3", fiery.gameObject);
		fiery.gameObject.AddComponent<AudioSource>();
		Resources.Add("magic/FierySouls", fiery.gameObject);
	}

	public static void Main()
	{
		Battle battle = new Battle();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			battle.Do(line);
		}
	}

	private static T Make<T>(string name, GameObject parent = null) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent?.transform;
		return go.AddComponent<T>();
	}

	private static int Layer(string side) => side == "S" ? 9 : side == "E" ? 8 : throw new FormatException(side);

	private static CharecterBaseScript Character(string name, string side, float x)
	{
		CharecterBaseScript c = Battle.Make<CharecterBaseScript>(name);
		c.gameObject.layer = Battle.Layer(side);
		c.transform.position = new Vector3(x, 8f, 0f);
		c.gameObject.AddComponent<Collider>();
		return c;
	}

	public void Do(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			if (w.Length == 0)
			{
				return;
			}
			if (w[0] == "set")
			{
				// GlobalVar is searched before PvP. An unknown name leaves f null, and the catch
				// below reports that as cannot read.
				FieldInfo f = typeof(GlobalVar).GetField(w[1]) ?? typeof(PvP).GetField(w[1]);
				f.SetValue(null, Convert.ChangeType(w[2], f.FieldType));
				return;
			}
			if (!this.started)
			{
				this.started = true;
				// The scene's scripts get Awake, Start and a first Update before this command
				// acts, even when the command is then rejected.
				Engine.Run(Engine.frameTime);
			}
			float run = Engine.frameTime;
			switch (w[0])
			{
				case "unit":
					Battle.Character("unit" + ++this.units, w[1], float.Parse(w[2]));
					break;
				case "press":
					GameObject btn = this.buttons[(int)Enum.Parse<ItemEnum>(w[1])].gameObject;
					btn.SendMessage("OnPress", true);
					btn.SendMessage("OnPress", false);
					break;
				case "tap":
					Input.Tap(new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0f));
					// Input.Tap marks the next frame as button-down and the one after as
					// button-up, so two frames let scripts see both.
					run *= 2f;
					break;
				case "cast":
					bool isS = Battle.Layer(w[1]) == 9;
					GameObject fiery = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("magic/FierySouls"), new Vector3(float.Parse(w[2]), 8f, 0f), Quaternion.identity);
					// Instantiate has already run the clone's Awake, but Start and Update wait for
					// the next frame, so isS is in place before either runs.
					fiery.GetComponent<FierySoulScript>().isS = isS;
					break;
				case "wait":
					// Replaces the one frame: wait 0 runs none and only prints, while wait 1 runs
					// 50.
					run = float.Parse(w[1]);
					break;
				case "opponent" when w[1] == "cancel":
					PvP.onMstanbycancel(w[2]);
					break;
				default:
					throw new FormatException(w[0]);
			}
			Engine.Run(run);
			this.Print();
		}
		catch (Exception e) when (!(e is TargetInvocationException))
		{
			// The filter lets TargetInvocationException through. An exception from a script method
			// comes wrapped in it when Engine.Call invokes that method by reflection, so a script
			// fault escapes Do rather than reading as a bad line.
			Console.WriteLine("cannot read: " + line);
		}
	}

	private void Print()
	{
		Console.WriteLine("t=" + Engine.time.ToString("0.00") + " magic=" + GlobalVar.myMagicValue + "/" + GlobalVar.AllMagicValue + " StandbyFlag=" + GlobalVar.StandbyFlag + " ishitBtn=" + GlobalVar.ishitBtn);
		Console.WriteLine("  items: " + string.Join(" | ", this.buttons.Select(b => b.thisitem + " " + b.labelcount.text + " " + b.bg.spriteName + (b.UIButtonColorObj.isEnabled ? " enabled" : " greyed") + " fill=" + b.ze.fillAmount.ToString("0.00") + (b.gameObject.activeSelf ? " shown" : " hidden"))));
		// Only Engine.scene is searched, so registered prefabs never appear and destroyed
		// characters drop out.
		Console.WriteLine("  characters: " + string.Join(" | ", Engine.scene.Select(g => g.GetComponent<CharecterBaseScript>()).Where(c => c != null).Select(c => c.name + " HP=" + c.HP + " h=" + c.h + " x=" + c.transform.position.x)));
		Console.WriteLine("  scene: " + string.Join(" | ", Engine.scene.Where(g => g.transform.parent is null).Select(g => g.name + " " + g.transform.position)));
	}
}
