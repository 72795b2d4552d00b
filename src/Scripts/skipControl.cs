/*
 * Fades the attached renderer's material in, holds it, fades it out, and then destroys the whole
 * game object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class skipControl : MonoBehaviour
{
	public skipControl()
	{
	}

	public virtual void  Start()
	{
		this.StartCoroutine_Auto(this.DoYourThing());
	}

	public virtual IEnumerator DoYourThing()
	{
		float alpha;
		// Alpha rises by 0.1 every 0.1 s to about 0.7 and holds for 3 s. It then falls by 0.02
		// every 0.1 s, about 3.5 s, before the object is destroyed.
		for (alpha = 0f; alpha < 0.7f; alpha += 0.1f)
		{
			Color col = this.renderer.material.color;
			col.a = alpha;
			this.renderer.material.color = col;
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(3f);
		for (alpha = 0.7f; alpha > 0f; alpha -= 0.02f)
		{
			Color col = this.renderer.material.color;
			col.a = alpha;
			this.renderer.material.color = col;
			yield return new WaitForSeconds(0.1f);
		}
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public virtual void  Update()
	{
	}

	public virtual void  Main()
	{
	}
}
