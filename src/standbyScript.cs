/*
 * Pulses the bg sprite red, with alpha going from 1 down to 0.2 and back up to 0.8, one cycle
 * every 0.45 s. Each cycle starts the next until the object is destroyed or deactivated.
 */
using System.Collections;
using UnityEngine;

public class standbyScript : MonoBehaviour
{
	public tk2dSprite bg;
	private Color thcl;

	private void Start()
	{
		this.thcl = new Color(1f, 0f, 0f, 1f);
		this.bg.color = this.thcl;
		base.StartCoroutine(this.pulse());
	}

	private IEnumerator pulse()
	{
		this.bg.color = new Color(1f, 0f, 0f, 1f);
		yield return new WaitForSeconds(0.05f);
		this.bg.color = new Color(1f, 0f, 0f, 0.8f);
		yield return new WaitForSeconds(0.05f);
		this.bg.color = new Color(1f, 0f, 0f, 0.6f);
		yield return new WaitForSeconds(0.05f);
		this.bg.color = new Color(1f, 0f, 0f, 0.4f);
		yield return new WaitForSeconds(0.05f);
		this.bg.color = new Color(1f, 0f, 0f, 0.2f);
		yield return new WaitForSeconds(0.1f);
		this.bg.color = new Color(1f, 0f, 0f, 0.4f);
		yield return new WaitForSeconds(0.05f);
		this.bg.color = new Color(1f, 0f, 0f, 0.6f);
		yield return new WaitForSeconds(0.05f);
		this.bg.color = new Color(1f, 0f, 0f, 0.8f);
		yield return new WaitForSeconds(0.05f);
		base.StartCoroutine(this.pulse());
	}
}
