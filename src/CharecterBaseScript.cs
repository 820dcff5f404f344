using System;
using UnityEngine;

/// <summary>
/// Every character: side S's on layer 9, side E's on layer 8.
/// </summary>
public class CharecterBaseScript : MonoBehaviour
{
	/// <summary>
	/// The action state; ItemBtn sets 0 on press and 21 on use.
	/// </summary>
	public int h;
	public float HP = 100f;
	public float AllHP = 100f;

	public void beAttack(float value)
	{
		this.HP -= value;
	}

	public void DoitmSpartanSouls()
	{
		this.HP = Math.Min(this.AllHP, this.HP + ItemManager.iSpartanSouls.attackValue);
	}
}
