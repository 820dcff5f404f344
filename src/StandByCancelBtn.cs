/*
 * Runs the cancel button on a placed standby. The button pulses in size until used. It checks
 * clicks by raycasting from the clicked world point along its forward axis, and a hit on the
 * collider named "cancelBtn" plays the cancel sequence. oncl clears GlobalVar.StandbyFlag, fades
 * the button out and destroys the parent standby object; StandByPrefab.cance runs it too.
 */
using System;
using System.Collections;
using UnityEngine;

public class StandByCancelBtn : MonoBehaviour
{
	public Camera cam;
	public tk2dSprite bg;
	public tk2dSprite l;
	private bool isstop;
	public string pvpID;
	public bool isS;
	private Vector3 raydir;
	private RaycastHit hitt;
	private int layerMask = 2048;

	private void Start()
	{
		this.cam = (Camera)GameObject.Find("Main Camera").GetComponent("Camera");
		this.raydir = base.transform.forward;
		base.StartCoroutine(this.pulse());
		this.isstop = false;
	}

	/// <summary>
	/// One pulse is five scale steps of 0.05 s, 0.25 s in all. Each pulse starts the next, and
	/// isstop ends the chain after the current pulse.
	/// </summary>
	private IEnumerator pulse()
	{
		if (!this.isstop)
		{
			base.transform.localScale = new Vector3(1.02f, 1.02f, 1f);
			yield return new WaitForSeconds(0.05f);
			base.transform.localScale = new Vector3(1.07f, 1.07f, 1f);
			yield return new WaitForSeconds(0.05f);
			base.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
			yield return new WaitForSeconds(0.05f);
			base.transform.localScale = new Vector3(1.07f, 1.07f, 1f);
			yield return new WaitForSeconds(0.05f);
			base.transform.localScale = new Vector3(1.02f, 1.02f, 1f);
			yield return new WaitForSeconds(0.05f);
			base.StartCoroutine(this.pulse());
		}
	}

	private void Update()
	{
		// Clicks count only while a standby is active and no button press is in progress. Setting
		// ishitBtn on a hit keeps further clicks out until oncl finishes.
		if (GlobalVar.StandbyFlag && !GlobalVar.ishitBtn)
		{
			if (Input.GetMouseButtonDown(0))
			{
				Vector3 pos = this.cam.ScreenToWorldPoint(Input.mousePosition);
				if (Physics.Raycast(pos, this.raydir, out this.hitt, 50f, this.layerMask) && this.hitt.collider.name == "cancelBtn")
				{
					GlobalVar.ishitBtn = true;
					base.StartCoroutine(this.oncl());
				}
			}
			else if (Input.GetMouseButtonUp(0))
			{
				Vector3 pos = this.cam.ScreenToWorldPoint(Input.mousePosition);
				if (Physics.Raycast(pos, this.raydir, out this.hitt, 50f, this.layerMask) && this.hitt.collider.name == "cancelBtn")
				{
					GlobalVar.ishitBtn = false;
				}
			}
		}
	}

	public IEnumerator oncl()
	{
		if (GlobalVar.NowMode != -1)
		{
			base.GetComponent<AudioSource>().Play();
		}
		else
		{
			// In NowMode -1 the cancel is always sent with this standby's id, but the sound plays
			// only when the standby belongs to the local myZY side.
			PvP.sendMstanbycancel(this.pvpID);
			if (this.isS)
			{
				if (GlobalVar.myZY == "S")
				{
					base.GetComponent<AudioSource>().Play();
				}
			}
			else if (GlobalVar.myZY == "E")
			{
				base.GetComponent<AudioSource>().Play();
			}
		}
		UnityEngine.Object.Destroy(this.l.gameObject);
		this.isstop = true;
		GlobalVar.StandbyFlag = false;
		iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			1.5f,
			"y",
			1.5f,
			"time",
			0.5f,
			"EaseType",
			"easeInOutQuad"
		}));
		// The fade takes 0.55 s, ending about when the 0.5 s scale tween does.
		this.bg.color = new Color(1f, 1f, 1f, 1f);
		yield return new WaitForSeconds(0.05f);
		this.bg.color = new Color(1f, 1f, 1f, 0.8f);
		yield return new WaitForSeconds(0.05f);
		this.bg.color = new Color(1f, 1f, 1f, 0.6f);
		yield return new WaitForSeconds(0.05f);
		this.bg.color = new Color(1f, 1f, 1f, 0.4f);
		yield return new WaitForSeconds(0.1f);
		this.bg.color = new Color(1f, 1f, 1f, 0.2f);
		yield return new WaitForSeconds(0.1f);
		this.bg.color = new Color(1f, 1f, 1f, 0f);
		yield return new WaitForSeconds(0.2f);
		GlobalVar.ishitBtn = false;
		UnityEngine.Object.Destroy(base.transform.parent.gameObject);
	}
}
