/*
 * Sets up a placed standby and passes its isS and pvpID to the cancel button. If the standby
 * belongs to the local player it sets GlobalVar.StandbyFlag. Otherwise it hides the cancel button
 * and sets GlobalVar.StandbyOFlag.
 */
using UnityEngine;

public class StandByPrefab : MonoBehaviour
{
	public standbyScript sdd;
	public StandByCancelBtn sdcancel;
	public string pvpID;
	public bool isS;

	private void Start()
	{
		// Copied in Start, not Awake: Awake runs inside Instantiate, before ItemBtn sets isS and
		// pvpID.
		if (GlobalVar.NowMode == -1)
		{
			this.sdcancel.isS = this.isS;
			this.sdcancel.pvpID = this.pvpID;
		}
		if (GlobalVar.NowMode != -1)
		{
			GlobalVar.StandbyFlag = true;
		}
		else if (this.isS)
		{
			if (GlobalVar.myZY != "S")
			{
				this.sdcancel.gameObject.SetActive(false);
				GlobalVar.StandbyOFlag = true;
			}
			else
			{
				GlobalVar.StandbyFlag = true;
			}
		}
		else
		{
			// The non-isS side flips the sdd child and moves it to a fixed local position,
			// whatever the local side.
			this.sdd.transform.Rotate(new Vector3(180f, 180f, 0f));
			this.sdd.transform.localPosition = new Vector3(-0.9375992f, -1.339122f, 180f);
			if (GlobalVar.myZY == "S")
			{
				this.sdcancel.gameObject.SetActive(false);
				GlobalVar.StandbyOFlag = true;
			}
			else
			{
				GlobalVar.StandbyFlag = true;
			}
		}
	}

	public void cance()
	{
		base.StartCoroutine(this.sdcancel.oncl());
	}
}
