/*
 * Drives one item button. Start loads the item's count, level, value and cooldown from GlobalVar
 * and ItemManager. On release, a press spends one use, spawns or applies the item and starts a
 * cooldown shown by the ze fill sprite. The local cnt feeds the label, while the GlobalVar item
 * counts gate each use, and each use decrements both together. checkcanget is the availability
 * test and also greys the button; it runs on press, after cooldown, after each use and, for
 * standby, once a second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemBtn : MonoBehaviour
{
	public ItemEnum thisitem;
	/// <summary>
	/// Uses shown on the label. In NowMode -1, Start caps it at 5 boulders or 10 of any other item.
	/// </summary>
	private int cnt;
	private int itlevel;
	private float attackValue;
	private float lengtime;
	private bool isable;
	/// <summary>
	/// True while the cooldown tween runs; checkcanget refuses use until vodone clears it.
	/// </summary>
	private bool isleng;
	public UIButtonColor UIButtonColorObj;
	public UILabel labelcount;
	public UIFilledSprite ze;
	public CharecterBaseScript heroBase;
	public UISlicedSprite bg;
	private GameObject itemprefab;
	private AudioClip drink;

	private void Start()
	{
		if (this.thisitem == ItemEnum.iBoulder)
		{
			if (GlobalVar.NowMode != -1)
			{
				this.cnt = GlobalVar.Itm_BoulderCount;
			}
			else if (GlobalVar.Itm_BoulderCount >= 5)
			{
				this.cnt = 5;
			}
			else
			{
				this.cnt = GlobalVar.Itm_BoulderCount;
			}
			this.itlevel = GlobalVar.Itm_BoulderLevel;
			this.attackValue = ItemManager.iBoulder.attackValue;
			this.lengtime = ItemManager.iBoulder.lengTime;
			this.bg.spriteName = "ItemBoulderIco";
		}
		else if (this.thisitem == ItemEnum.iMysteryWater)
		{
			if (GlobalVar.NowMode != -1)
			{
				this.cnt = GlobalVar.Itm_MysteryWaterCount;
			}
			else if (GlobalVar.Itm_MysteryWaterCount >= 10)
			{
				this.cnt = 10;
			}
			else
			{
				this.cnt = GlobalVar.Itm_MysteryWaterCount;
			}
			this.itlevel = GlobalVar.Itm_MysteryWaterLevel;
			this.attackValue = ItemManager.iMysteryWater.attackValue;
			this.lengtime = ItemManager.iMysteryWater.lengTime;
			this.bg.spriteName = "ItemMysteryWaterIco";
			this.drink = (AudioClip)Resources.Load("sounds/drink");
		}
		else if (this.thisitem == ItemEnum.iFlurry)
		{
			this.itemprefab = (GameObject)Resources.Load("item/pentagramRitual");
			if (GlobalVar.NowMode != -1)
			{
				this.cnt = GlobalVar.Itm_FlurryCount;
			}
			else if (GlobalVar.Itm_FlurryCount >= 10)
			{
				this.cnt = 10;
			}
			else
			{
				this.cnt = GlobalVar.Itm_FlurryCount;
			}
			this.itlevel = GlobalVar.Itm_FlurryLevel;
			this.attackValue = ItemManager.iFlurry.attackValue;
			this.lengtime = ItemManager.iFlurry.lengTime;
			this.bg.spriteName = "ItemFlurryIco";
		}
		else if (this.thisitem == ItemEnum.iSpartanSouls)
		{
			this.itemprefab = (GameObject)Resources.Load("item/SpartanSouls");
			if (GlobalVar.NowMode != -1)
			{
				this.cnt = GlobalVar.Itm_SpartanSoulsCount;
			}
			else if (GlobalVar.Itm_SpartanSoulsCount >= 10)
			{
				this.cnt = 10;
			}
			else
			{
				this.cnt = GlobalVar.Itm_SpartanSoulsCount;
			}
			this.itlevel = GlobalVar.Itm_SpartanSoulsLevel;
			this.attackValue = ItemManager.iSpartanSouls.attackValue;
			this.lengtime = ItemManager.iSpartanSouls.lengTime;
			this.bg.spriteName = "ItemSpartanSoulsIco";
		}
		else if (this.thisitem == ItemEnum.iStandby)
		{
			this.itemprefab = (GameObject)Resources.Load("item/StandByPrefab");
			if (GlobalVar.NowMode != -1)
			{
				this.cnt = GlobalVar.Itm_StandbyCount;
			}
			else if (GlobalVar.Itm_StandbyCount > 10)
			{
				this.cnt = 10;
			}
			else
			{
				this.cnt = GlobalVar.Itm_StandbyCount;
			}
			this.itlevel = GlobalVar.Itm_StandbyLevel;
			this.attackValue = ItemManager.iStandby.attackValue;
			this.lengtime = ItemManager.iStandby.lengTime;
			this.bg.spriteName = "ItemStandByIco";
			// Only the standby button polls, because its availability also depends on
			// GlobalVar.StandbyFlag. That flag changes when a placed standby appears or is
			// cancelled, not on this button's own events.
			base.StartCoroutine(this.checkcan());
		}
		this.refreshcnt();
		if (this.cnt > 0)
		{
			this.isable = true;
			this.isleng = false;
			this.UIButtonColorObj.turnable(true);
		}
		else
		{
			this.isable = false;
			this.UIButtonColorObj.turnable(false);
		}
		this.ze.fillAmount = 0f;
		// A level of 0 hides the button, after its count and state are already set up.
		if (this.itlevel == 0)
		{
			base.gameObject.SetActive(false);
		}
		// In NowMode -1 with myZY "E", the hero reference becomes the LeonidasE object, so spawn
		// positions and h changes use that character.
		if (GlobalVar.NowMode == -1 && GlobalVar.myZY == "E")
		{
			this.heroBase = (CharecterBaseScript)GameObject.Find("LeonidasE").GetComponent("CharecterBaseScript");
		}
	}

	/// <summary>
	/// Returns whether a use is allowed now and, as a side effect, sets the button's enabled look
	/// to match. It needs uses left, no running cooldown and GlobalVar.isable; the standby item is
	/// further blocked while GlobalVar.StandbyFlag is set.
	/// </summary>
	private bool checkcanget()
	{
		if (this.cnt > 0 && !this.isleng && GlobalVar.isable)
		{
			if (this.thisitem != ItemEnum.iStandby)
			{
				this.UIButtonColorObj.turnable(true);
				return true;
			}
			if (!GlobalVar.StandbyFlag)
			{
				this.UIButtonColorObj.turnable(true);
				return true;
			}
			this.UIButtonColorObj.turnable(false);
			return false;
		}
		else
		{
			this.UIButtonColorObj.turnable(false);
			return false;
		}
	}

	/// <summary>
	/// Starts the cooldown: the fill goes from 1 to 0 over lengtime seconds through HPBar0Tween,
	/// then vodone clears isleng and re-runs checkcanget.
	/// </summary>
	private void startlengque()
	{
		this.isleng = true;
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			1,
			"to",
			0,
			"time",
			this.lengtime,
			"onUpdate",
			"HPBar0Tween",
			"onComplete",
			"vodone"
		}));
	}

	private void HPBar0Tween(float val)
	{
		this.ze.fillAmount = val;
	}

	private void vodone()
	{
		this.isleng = false;
		this.checkcanget();
	}

	private void refreshcnt()
	{
		// Pads single digits to two characters: 7 becomes "07", while 12 stays "12".
		if (this.cnt < 10)
		{
			this.labelcount.text = "0" + this.cnt.ToString();
		}
		else
		{
			this.labelcount.text = this.cnt.ToString();
		}
	}

	private IEnumerator checkcan()
	{
		this.checkcanget();
		yield return new WaitForSeconds(1f);
		base.StartCoroutine(this.checkcan());
	}

	/// <summary>
	/// Press down only sets heroBase.h to 0. The item is used on release, and only if checkcanget
	/// still allows it and GlobalVar.iszhanting is false.
	/// </summary>
	private IEnumerator OnPress(bool isDown)
	{
		if (this.checkcanget() && isDown && !GlobalVar.iszhanting)
		{
			this.heroBase.h = 0;
		}
		else if (this.checkcanget() && !isDown && !GlobalVar.iszhanting)
		{
			// In NowMode -1 the use is first sent through PvP.sendMItem for every item except
			// standby, which sends its own message with an id and position further down.
			if (GlobalVar.NowMode == -1)
			{
				if (this.thisitem == ItemEnum.iBoulder)
				{
					if (GlobalVar.Itm_BoulderCount > 0)
					{
						PvP.sendMItem(this.thisitem);
					}
				}
				else if (this.thisitem == ItemEnum.iMysteryWater)
				{
					if (GlobalVar.Itm_MysteryWaterCount > 0)
					{
						PvP.sendMItem(this.thisitem);
					}
				}
				else if (this.thisitem == ItemEnum.iFlurry)
				{
					if (GlobalVar.Itm_FlurryCount > 0)
					{
						PvP.sendMItem(this.thisitem);
					}
				}
				else if (this.thisitem == ItemEnum.iSpartanSouls && GlobalVar.Itm_SpartanSoulsCount > 0)
				{
					PvP.sendMItem(this.thisitem);
				}
			}
			// The cooldown starts before the 0.1 s wait, so a second release during that wait
			// fails checkcanget through isleng.
			GlobalVar.ishitBtn = true;
			this.heroBase.h = 21;
			this.startlengque();
			yield return new WaitForSeconds(0.1f);
			if (this.thisitem == ItemEnum.iBoulder)
			{
				GameObject bouprefab = (GameObject)Resources.Load("item/Boulder");
				// Each branch spends a use only if the GlobalVar count is positive, then refreshes
				// the label either way.
				if (GlobalVar.Itm_BoulderCount > 0)
				{
					this.cnt--;
					if (GlobalVar.NowMode != -1)
					{
						// Boulders spawn at a fixed point on the left. The "E" side in NowMode -1
						// spawns on the right and mirrors the object with a negative x scale.
						UnityEngine.Object.Instantiate(bouprefab, new Vector3(-19f, 6.648936f, 0f), Quaternion.identity);
					}
					else if (GlobalVar.myZY == "S")
					{
						GameObject boulderObject = (GameObject)UnityEngine.Object.Instantiate(bouprefab, new Vector3(-19f, 6.648936f, 0f), Quaternion.identity);
						Boulder bou = (Boulder)boulderObject.GetComponent("Boulder");
						bou.isS = true;
					}
					else
					{
						GameObject boulderObject2 = (GameObject)UnityEngine.Object.Instantiate(bouprefab, new Vector3(71f, 6.648936f, 0f), Quaternion.identity);
						boulderObject2.transform.localScale = new Vector3(-1f, 1f, 1f);
						Boulder bou2 = (Boulder)boulderObject2.GetComponent("Boulder");
						bou2.isS = false;
					}
					GlobalVar.Itm_BoulderCount--;
				}
				this.refreshcnt();
			}
			else if (this.thisitem == ItemEnum.iMysteryWater)
			{
				if (GlobalVar.Itm_MysteryWaterCount > 0)
				{
					// Adds the item value to the magic pool and clips it at the maximum: 80 + 30
					// with a maximum of 100 ends at 100.
					GlobalVar.myMagicValue += this.attackValue;
					if (GlobalVar.myMagicValue > GlobalVar.AllMagicValue)
					{
						GlobalVar.myMagicValue = GlobalVar.AllMagicValue;
					}
					base.GetComponent<AudioSource>().PlayOneShot(this.drink);
					this.cnt--;
					GlobalVar.Itm_MysteryWaterCount--;
				}
				this.refreshcnt();
			}
			else if (this.thisitem == ItemEnum.iFlurry)
			{
				if (GlobalVar.Itm_FlurryCount > 0)
				{
					if (GlobalVar.NowMode != -1)
					{
						UnityEngine.Object.Instantiate(this.itemprefab, this.heroBase.transform.position, Quaternion.identity);
					}
					else if (GlobalVar.myZY == "S")
					{
						GameObject flurryObject = (GameObject)UnityEngine.Object.Instantiate(this.itemprefab, this.heroBase.transform.position, Quaternion.identity);
						FurryScript fur = (FurryScript)flurryObject.GetComponent("FurryScript");
						fur.isS = true;
					}
					else
					{
						GameObject flurryObject2 = (GameObject)UnityEngine.Object.Instantiate(this.itemprefab, this.heroBase.transform.position, Quaternion.identity);
						FurryScript fur2 = (FurryScript)flurryObject2.GetComponent("FurryScript");
						fur2.isS = false;
					}
					this.cnt--;
					GlobalVar.Itm_FlurryCount--;
				}
				this.refreshcnt();
			}
			else if (this.thisitem == ItemEnum.iSpartanSouls)
			{
				if (GlobalVar.Itm_SpartanSoulsCount > 0)
				{
					if (GlobalVar.NowMode != -1)
					{
						UnityEngine.Object.Instantiate(this.itemprefab, this.heroBase.transform.position, Quaternion.identity);
					}
					else if (GlobalVar.myZY == "S")
					{
						GameObject spartanObject = (GameObject)UnityEngine.Object.Instantiate(this.itemprefab, this.heroBase.transform.position, Quaternion.identity);
						SpartanSoulsScript spartan = (SpartanSoulsScript)spartanObject.GetComponent("SpartanSoulsScript");
						spartan.isS = true;
					}
					else
					{
						GameObject spartanObject2 = (GameObject)UnityEngine.Object.Instantiate(this.itemprefab, this.heroBase.transform.position, Quaternion.identity);
						SpartanSoulsScript spartan2 = (SpartanSoulsScript)spartanObject2.GetComponent("SpartanSoulsScript");
						spartan2.isS = false;
					}
					this.cnt--;
					GlobalVar.Itm_SpartanSoulsCount--;
				}
				this.refreshcnt();
			}
			else if (this.thisitem == ItemEnum.iStandby)
			{
				// Standby goes one unit ahead of the hero: x + 1, or x - 1 for the "E" side in
				// NowMode -1. The result is then clamped to that side's limit; a hero at -7 gives
				// -6, which is raised to -5.641235.
				float itx = this.heroBase.transform.position.x + 1f;
				if (GlobalVar.Itm_StandbyCount > 0)
				{
					if (GlobalVar.NowMode == -1 && GlobalVar.myZY == "E")
					{
						itx = this.heroBase.transform.position.x - 1f;
					}
					if (GlobalVar.NowMode != -1)
					{
						if (itx < -5.641235f)
						{
							itx = -5.641235f;
						}
						UnityEngine.Object.Instantiate(this.itemprefab, new Vector3(itx, 8.282307f, 0f), Quaternion.identity);
					}
					else
					{
						// Each placement takes the next PvP.PvPNoNow value as its id. It registers
						// the StandByPrefab under that string in PvP.standbylist and sends the id
						// with the x position; the same id later reaches sendMstanbycancel through
						// StandByPrefab and the cancel button.
						PvP.PvPNoNow++;
						if (GlobalVar.myZY == "S")
						{
							if (itx < -5.641235f)
							{
								itx = -5.641235f;
							}
							GameObject standbyObject = (GameObject)UnityEngine.Object.Instantiate(this.itemprefab, new Vector3(itx, 8.282307f, 0f), Quaternion.identity);
							StandByPrefab sty = (StandByPrefab)standbyObject.GetComponent("StandByPrefab");
							sty.isS = true;
							sty.pvpID = PvP.PvPNoNow.ToString();
							PvP.standbylist[PvP.PvPNoNow.ToString()] = sty;
						}
						else
						{
							if (itx > 56.30673f)
							{
								itx = 56.30673f;
							}
							GameObject standbyObject2 = (GameObject)UnityEngine.Object.Instantiate(this.itemprefab, new Vector3(itx, 8.282307f, 0f), Quaternion.identity);
							StandByPrefab sty2 = (StandByPrefab)standbyObject2.GetComponent("StandByPrefab");
							sty2.isS = false;
							sty2.pvpID = PvP.PvPNoNow.ToString();
							PvP.standbylist[PvP.PvPNoNow.ToString()] = sty2;
						}
						PvP.sendMstandby(PvP.PvPNoNow.ToString(), itx.ToString());
					}
					this.cnt--;
					GlobalVar.Itm_StandbyCount--;
				}
				this.refreshcnt();
			}
			// After 0.8 s more, GlobalVar.ishitBtn is released and the button state is refreshed;
			// the cooldown keeps running on its own tween.
			yield return new WaitForSeconds(0.8f);
			GlobalVar.ishitBtn = false;
			this.checkcanget();
		}
	}
}
