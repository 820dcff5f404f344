/*
 * Spawns a fire effect that fades three sprites in over two seconds. It then hits everything on a
 * 7.5-unit ray in front of it four times, about two seconds apart, and finally fades out and
 * destroys itself. Start picks the damage and layer mask from NowMode and isS. An iTween value
 * tween drives HPBar0Tween and, when done, calls vodone, which starts the self-restarting doAttack
 * chain. The fields i and perattck persist across that chain, while GlobalVar.JT_FSCount is a
 * record shared with other instances.
 */
using System;
using System.Collections;
using UnityEngine;

public class FierySoulScript : MonoBehaviour
{
	private Vector3 raydir;
	public tk2dAnimatedSprite f1;
	public tk2dAnimatedSprite f2;
	public tk2dAnimatedSprite f3;
	private int i;
	/// <summary>
	/// Damage per round: four rounds add up to the full value. For example, attackValue 100 gives
	/// 25 per hit, or 100 to a target caught in every round.
	/// </summary>
	private float perattck;
	public bool isS;
	private CharecterBaseScript targt;
	private int layerMask = 256;

	private void Start()
	{
		if (GlobalVar.NowMode != -1)
		{
			this.i = 0;
			this.raydir = base.transform.right;
			this.f1.color = new Color(255f, 255f, 255f, 0f);
			this.f2.color = new Color(255f, 255f, 255f, 0f);
			this.f3.color = new Color(255f, 255f, 255f, 0f);
			this.perattck = MagicManager.FierySouls.attackValue / 4f;
			// vodone fires only after this 2-second fade-in, so the first attack lands about two
			// seconds after spawn.
			iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
			{
				"from",
				0,
				"to",
				1,
				"time",
				2,
				"onUpdate",
				"HPBar0Tween",
				"onComplete",
				"vodone"
			}));
			iTween.ScaleTo(this.f1.gameObject, new Vector3(20f, 20f, 1f), 2f);
			iTween.ScaleTo(this.f2.gameObject, new Vector3(20f, 20f, 1f), 2f);
			iTween.ScaleTo(this.f3.gameObject, new Vector3(20f, 20f, 1f), 2f);
		}
		else if (this.isS)
		{
			this.i = 0;
			this.raydir = base.transform.right;
			this.f1.color = new Color(255f, 255f, 255f, 0f);
			this.f2.color = new Color(255f, 255f, 255f, 0f);
			this.f3.color = new Color(255f, 255f, 255f, 0f);
			if (GlobalVar.myZY == "S")
			{
				this.perattck = MagicManager.FierySouls.attackValue / 4f;
			}
			else
			{
				this.perattck = PvP.OFierySouls / 4f;
			}
			iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
			{
				"from",
				0,
				"to",
				1,
				"time",
				2,
				"onUpdate",
				"HPBar0Tween",
				"onComplete",
				"vodone"
			}));
			iTween.ScaleTo(this.f1.gameObject, new Vector3(20f, 20f, 1f), 2f);
			iTween.ScaleTo(this.f2.gameObject, new Vector3(20f, 20f, 1f), 2f);
			iTween.ScaleTo(this.f3.gameObject, new Vector3(20f, 20f, 1f), 2f);
		}
		else
		{
			// This side uses mask 512 instead of the default 256. It uses the opponent value
			// PvP.OFierySouls unless the local myZY is "E".
			this.layerMask = 512;
			this.i = 0;
			this.raydir = base.transform.right;
			this.f1.color = new Color(255f, 155f, 255f, 0f);
			this.f2.color = new Color(255f, 155f, 255f, 0f);
			this.f3.color = new Color(255f, 155f, 255f, 0f);
			if (GlobalVar.myZY == "E")
			{
				this.perattck = MagicManager.FierySouls.attackValue / 4f;
			}
			else
			{
				this.perattck = PvP.OFierySouls / 4f;
			}
			iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
			{
				"from",
				0,
				"to",
				1,
				"time",
				2,
				"onUpdate",
				"HPBar0Tween",
				"onComplete",
				"vodone"
			}));
			iTween.ScaleTo(this.f1.gameObject, new Vector3(20f, 20f, 1f), 2f);
			iTween.ScaleTo(this.f2.gameObject, new Vector3(20f, 20f, 1f), 2f);
			iTween.ScaleTo(this.f3.gameObject, new Vector3(20f, 20f, 1f), 2f);
		}
	}

	private void HPBar0Tween(float val)
	{
		this.f1.color = new Color(255f, 255f, 255f, val);
		this.f2.color = new Color(255f, 255f, 255f, val);
		this.f3.color = new Color(255f, 255f, 255f, val);
	}

	private void vodone()
	{
		base.StartCoroutine(this.doAttack());
	}

	private void vodone1()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private IEnumerator doAttack()
	{
		// This coroutine counts its own hits in i.
		if (this.i < 4)
		{
			// i is a field, so the count survives across the chain of freshly started doAttack
			// coroutines; once i reaches 4, the next call falls through to the fade-out.
			this.i++;
			RaycastHit[] hits = Physics.RaycastAll(base.transform.position, this.raydir, 7.5f, this.layerMask);
			foreach (RaycastHit hit in hits)
			{
				this.targt = (CharecterBaseScript)hit.collider.gameObject.GetComponent("CharecterBaseScript");
				this.targt.beAttack(this.perattck);
			}
			// Only a round that beats the stored best hit count updates it and calls doJT, after a
			// random 0.1-0.5 s delay. In NowMode -1 only the instance on the local myZY side does
			// this.
			if (hits.Length > GlobalVar.JT_FSCount)
			{
				if (GlobalVar.NowMode != -1)
				{
					GlobalVar.JT_FSCount = hits.Length;
					yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.5f));
					GlobalVar.doJT();
				}
				else if (GlobalVar.myZY == "S" && this.isS)
				{
					GlobalVar.JT_FSCount = hits.Length;
					yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.5f));
					GlobalVar.doJT();
				}
				else if (GlobalVar.myZY == "E" && !this.isS)
				{
					GlobalVar.JT_FSCount = hits.Length;
					yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.5f));
					GlobalVar.doJT();
				}
			}
			// Rounds land near 2, 4, 6 and 8 s after spawn. The fifth call, near 10 s, starts the
			// 2-second fade that ends in vodone1, while the sound fades out alongside.
			yield return new WaitForSeconds(2f);
			base.StartCoroutine(this.doAttack());
			yield break;
		}
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			1,
			"to",
			0,
			"time",
			2,
			"onUpdate",
			"HPBar0Tween",
			"onComplete",
			"vodone1"
		}));
		iTween.AudioTo(base.gameObject, 0f, 0f, 2f);
	}
}
