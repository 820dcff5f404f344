/*
 * Applies DoitmSpartanSouls once to every character on a 12-unit ray centred on the spawn point,
 * then destroys itself. Side decides mask and direction. With isS, or NowMode other than -1, the
 * ray goes right from x - 6 on mask 512. Otherwise it goes left from x + 6 on mask 256. Both cover
 * x - 6 to x + 6.
 */
using System;
using System.Collections;
using UnityEngine;

public class SpartanSoulsScript : MonoBehaviour
{
	private Vector3 raydir;
	private CharecterBaseScript targt;
	public bool isS;
	private int layerMask = 512;

	private IEnumerator Start()
	{
		if (GlobalVar.NowMode != -1)
		{
			this.raydir = base.transform.right;
			Vector3 origin = new Vector3(base.transform.position.x - 6f, base.transform.position.y, base.transform.position.z);
			RaycastHit[] hits = Physics.RaycastAll(origin, this.raydir, 12f, this.layerMask);
			foreach (RaycastHit hit in hits)
			{
				this.targt = (CharecterBaseScript)hit.collider.gameObject.GetComponent("CharecterBaseScript");
				this.targt.DoitmSpartanSouls();
			}
			// GlobalVar.JT_SBDCount holds the best hit count so far. Beating it calls doJT after a
			// random 0.1-0.5 s delay; in NowMode -1 this happens only for the local myZY side.
			if (hits.Length > GlobalVar.JT_SBDCount)
			{
				GlobalVar.JT_SBDCount = hits.Length;
				yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.5f));
				GlobalVar.doJT();
			}
		}
		else if (this.isS)
		{
			this.raydir = base.transform.right;
			Vector3 origin = new Vector3(base.transform.position.x - 6f, base.transform.position.y, base.transform.position.z);
			RaycastHit[] hits = Physics.RaycastAll(origin, this.raydir, 12f, this.layerMask);
			foreach (RaycastHit hit in hits)
			{
				this.targt = (CharecterBaseScript)hit.collider.gameObject.GetComponent("CharecterBaseScript");
				this.targt.DoitmSpartanSouls();
			}
			if (GlobalVar.myZY == "S" && hits.Length > GlobalVar.JT_SBDCount)
			{
				GlobalVar.JT_SBDCount = hits.Length;
				yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.5f));
				GlobalVar.doJT();
			}
		}
		else
		{
			this.layerMask = 256;
			this.raydir = base.transform.right * -1f;
			Vector3 origin = new Vector3(base.transform.position.x + 6f, base.transform.position.y, base.transform.position.z);
			RaycastHit[] hits = Physics.RaycastAll(origin, this.raydir, 12f, this.layerMask);
			foreach (RaycastHit hit in hits)
			{
				this.targt = (CharecterBaseScript)hit.collider.gameObject.GetComponent("CharecterBaseScript");
				this.targt.DoitmSpartanSouls();
			}
			if (GlobalVar.myZY == "E" && hits.Length > GlobalVar.JT_SBDCount)
			{
				GlobalVar.JT_SBDCount = hits.Length;
				yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.5f));
				GlobalVar.doJT();
			}
		}
		// This wait follows any doJT delay, so the object lives 2 to 2.5 s.
		yield return new WaitForSeconds(2f);
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
