/*
 * Begin resets the shared statics by writing back each public static field of GlobalVar and PvP as
 * captured in fresh. It then points Console at a new StringWriter and builds a new Battle, whose
 * constructor clears the engine scene. Cases search that writer for printed lines such as sounds,
 * screenshots and server messages, and read state through the button list and GameObject.Find.
 * Console, the scene and the fields are all static, so the assembly attribute turns off parallel
 * tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each case plays the example's battle from commands, from a fresh scene and fresh GlobalVar
/// and PvP values.
/// </summary>
public class BattleTests
{
	/// <summary>
	/// Read once when the class loads, before any case changes a field, so it keeps the starting
	/// values.
	/// </summary>
	private static readonly Dictionary<FieldInfo, object> fresh = typeof(GlobalVar).GetFields().Concat(typeof(PvP).GetFields()).ToDictionary(f => f, f => f.GetValue(null));
	private StringWriter output;
	private Battle battle;

	private void Begin(params string[] commands)
	{
		foreach (KeyValuePair<FieldInfo, object> field in BattleTests.fresh)
		{
			field.Key.SetValue(null, field.Value);
		}
		// fresh holds the same dictionary object, so writing it back would keep barriers
		// registered by an earlier case; clearing it empties them.
		PvP.standbylist.Clear();
		// A new writer each Begin, so a case that calls Begin again only searches the log written
		// since then.
		Console.SetOut(this.output = new StringWriter());
		this.battle = new Battle();
		this.Do(commands);
	}

	private void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			this.battle.Do(command);
		}
	}

	private ItemBtn Button(ItemEnum item) => this.battle.buttons[(int)item];

	private static CharecterBaseScript Unit(string name) => GameObject.Find(name).GetComponent<CharecterBaseScript>();

	[Fact]
	public void ItemBarShowsTwoDigitCountsIconsAndOwnedItemsOnly()
	{
		// The sets land before the first frame, and wait 0 runs just the start frame. A count of 0
		// greys the button, and a level of 0 hides it.
		this.Begin("set Itm_BoulderCount 7", "set Itm_MysteryWaterCount 12", "set Itm_FlurryCount 0", "set Itm_SpartanSoulsLevel 0", "wait 0");
		Assert.Equal("07", this.Button(ItemEnum.iBoulder).labelcount.text);
		Assert.Equal("ItemBoulderIco", this.Button(ItemEnum.iBoulder).bg.spriteName);
		Assert.Equal("12", this.Button(ItemEnum.iMysteryWater).labelcount.text);
		Assert.Equal("00", this.Button(ItemEnum.iFlurry).labelcount.text);
		Assert.False(this.Button(ItemEnum.iFlurry).UIButtonColorObj.isEnabled);
		Assert.False(this.Button(ItemEnum.iSpartanSouls).gameObject.activeSelf);
		this.Begin("set NowMode -1", "set Itm_BoulderCount 7", "set Itm_StandbyCount 12", "wait 0");
		Assert.Equal("05", this.Button(ItemEnum.iBoulder).labelcount.text);
		Assert.Equal("10", this.Button(ItemEnum.iStandby).labelcount.text);
	}

	[Fact]
	public void BoulderRunsTheCooldownAndRollsFromTheCastersSide()
	{
		this.Begin("press iBoulder", "wait 0.2");
		ItemBtn btn = this.Button(ItemEnum.iBoulder);
		Assert.Equal("02", btn.labelcount.text);
		Assert.Equal(2, GlobalVar.Itm_BoulderCount);
		Assert.Equal(new Vector3(-19f, 6.648936f, 0f), GameObject.Find("Boulder(Clone)").transform.position);
		// At 0.2 + 2.5 = 2.7 s into Boulder's 5 s cooldown the fill is partway; at 5.7 s it is 0
		// and the button is enabled again.
		this.Do("wait 2.5");
		Assert.InRange(btn.ze.fillAmount, 0.1f, 0.9f);
		Assert.False(btn.UIButtonColorObj.isEnabled);
		this.Do("wait 3");
		Assert.Equal(0f, btn.ze.fillAmount);
		Assert.True(btn.UIButtonColorObj.isEnabled);
		this.Begin("set NowMode -1", "set myZY E", "press iBoulder", "wait 0.2");
		GameObject boulder = GameObject.Find("Boulder(Clone)");
		Assert.Equal(71f, boulder.transform.position.x);
		Assert.Equal(-1f, boulder.transform.localScale.x);
		Assert.False(boulder.GetComponent<Boulder>().isS);
	}

	[Fact]
	public void MysteryWaterRefillsMagicUpToItsFullValue()
	{
		this.Begin("press iMysteryWater", "wait 0.2");
		Assert.Equal(80f, GlobalVar.myMagicValue);
		Assert.Contains("sound: drink", this.output.ToString());
		// The first drink raises magic from 50 to 80. After 3.2 s more, past the 3 s cooldown, 80
		// + 30 stops at AllMagicValue 100.
		this.Do("wait 3", "press iMysteryWater", "wait 0.2");
		Assert.Equal(100f, GlobalVar.myMagicValue);
	}

	[Fact]
	public void FlurryPutsAPentagramRitualAtTheHero()
	{
		this.Begin();
		GameObject.Find("Leonidas").transform.position = new Vector3(3f, 8f, 0f);
		this.Do("press iFlurry", "wait 0.2");
		Assert.Equal(new Vector3(3f, 8f, 0f), GameObject.Find("pentagramRitual(Clone)").transform.position);
	}

	[Fact]
	public void SpartanSoulsHealsOwnSideOnItsLineThenGoes()
	{
		// unit1 and unit2 are on side S at x 5 and 7, and unit3 is on side E at x 2. The heal
		// reaches Leonidas and unit1 only, so JT_0_2 records two characters.
		this.Begin("unit S 5", "unit S 7", "unit E 2");
		BattleTests.Unit("Leonidas").HP = 90f;
		BattleTests.Unit("unit1").HP = BattleTests.Unit("unit2").HP = BattleTests.Unit("unit3").HP = 50f;
		this.Do("press iSpartanSouls", "wait 0.7");
		Assert.Equal(100f, BattleTests.Unit("Leonidas").HP);
		Assert.Equal(90f, BattleTests.Unit("unit1").HP);
		Assert.Equal(50f, BattleTests.Unit("unit2").HP);
		Assert.Equal(50f, BattleTests.Unit("unit3").HP);
		Assert.Contains("screenshot: JT_0_2.png", this.output.ToString());
		this.Do("wait 2");
		Assert.Null(GameObject.Find("SpartanSouls(Clone)"));
	}

	[Fact]
	public void BarrierStandsAheadOfTheHeroAndOnlyOneAtATime()
	{
		this.Begin("press iStandby", "wait 0.2");
		// x 1 is where tap 210 lands, 30 + (210 - 500) * 0.1, which the cancel tests use to hit
		// the cancel button 2 above.
		Assert.Equal(new Vector3(1f, 8.282307f, 0f), GameObject.Find("StandByPrefab(Clone)").transform.position);
		Assert.True(GlobalVar.StandbyFlag);
		this.Do("wait 10", "press iStandby", "wait 0.2");
		Assert.Equal(2, GlobalVar.Itm_StandbyCount);
		this.Begin();
		GameObject.Find("Leonidas").transform.position = new Vector3(-10f, 8f, 0f);
		this.Do("press iStandby", "wait 0.2");
		Assert.Equal(-5.641235f, GameObject.Find("StandByPrefab(Clone)").transform.position.x);
	}

	[Fact]
	public void TapOnCancelButtonRemovesTheBarrierOnlyOutsideTheItemWindow()
	{
		// tap 500 253 lands at (30, 10.3), away from the barrier. tap 210 253 lands at (1, 10.3)
		// on the cancel button, but straight after press iBoulder it is ignored. One second later
		// the same tap cancels, and the barrier object is gone 0.6 s after that.
		this.Begin("press iStandby", "wait 1", "tap 500 253", "press iBoulder", "tap 210 253");
		Assert.True(GlobalVar.StandbyFlag);
		this.Do("wait 1", "tap 210 253");
		Assert.False(GlobalVar.StandbyFlag);
		Assert.NotNull(GameObject.Find("StandByPrefab(Clone)"));
		this.Do("wait 0.6");
		Assert.Null(GameObject.Find("StandByPrefab(Clone)"));
	}

	[Fact]
	public void DuelHandsItemsAndBarriersToTheServerAndTakesTheOpponentsCancel()
	{
		this.Begin("set NowMode -1", "press iFlurry", "press iStandby", "wait 1", "tap 210 253");
		string log = this.output.ToString();
		Assert.Contains("server <- MItem iFlurry", log);
		Assert.Contains("server <- Mstandby 1 1", log);
		Assert.Contains("server <- Mstanbycancel 1", log);
		Assert.Contains("sound: standbycancel", log);
		// On side E the barrier stands at x 49, where tap 690 lands: 30 + 190 * 0.1.
		this.Begin("set NowMode -1", "set myZY E", "press iStandby", "wait 1", "tap 690 253");
		Assert.Contains("server <- Mstandby 1 49", this.output.ToString());
		Assert.Contains("server <- Mstanbycancel 1", this.output.ToString());
		this.Begin("set NowMode -1", "press iStandby", "wait 1", "opponent cancel 7");
		Assert.True(GlobalVar.StandbyFlag);
		this.Do("opponent cancel 1");
		Assert.False(GlobalVar.StandbyFlag);
		this.Do("wait 1");
		Assert.Null(GameObject.Find("StandByPrefab(Clone)"));
	}

	[Fact]
	public void FierySoulsHitsTargetsAheadFourTimesThenFades()
	{
		// unit1 (E, x 5) is at 75 by 3 s, one of four hits of 25 that make FierySouls' 100. unit2
		// at x 9 and unit3 on the caster's side keep 100, and JT_1_0 records one character hit.
		this.Begin("unit E 5", "unit E 9", "unit S 3", "cast S 0", "wait 3");
		Assert.Equal(75f, BattleTests.Unit("unit1").HP);
		this.Do("wait 6.5");
		Assert.Equal(0f, BattleTests.Unit("unit1").HP);
		Assert.Equal(100f, BattleTests.Unit("unit2").HP);
		Assert.Equal(100f, BattleTests.Unit("unit3").HP);
		Assert.Contains("screenshot: JT_1_0.png", this.output.ToString());
		this.Do("wait 4");
		Assert.Null(GameObject.Find("FierySouls(Clone)"));
		// With OFierySouls set to 80, the same 3 s take 20 HP instead of 25.
		this.Begin("set NowMode -1", "set OFierySouls 80", "unit S 3", "cast E 0", "wait 3");
		Assert.Equal(80f, BattleTests.Unit("unit1").HP);
	}

	[Fact]
	public void PressDoesNothingWhilePausedDisabledOrCoolingDown()
	{
		// Pausing (iszhanting) and isable false each block the press, and a second press 1 s into
		// the 5 s cooldown uses no boulder.
		this.Begin("set iszhanting true", "press iBoulder", "wait 0.2");
		Assert.Equal(3, GlobalVar.Itm_BoulderCount);
		this.Begin("set isable false", "press iBoulder", "wait 0.2");
		Assert.Equal(3, GlobalVar.Itm_BoulderCount);
		this.Begin("press iBoulder", "wait 1", "press iBoulder", "wait 1");
		Assert.Equal(2, GlobalVar.Itm_BoulderCount);
	}
}
