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
		float i;
		for (i = 0f; i < 0.7f; i += 0.1f)
		{
			float alpha = i;
			Color col = this.renderer.material.color;
			col.a = alpha;
			this.renderer.material.color = col;
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(3f);
		for (i = 0.7f; i > 0f; i -= 0.02f)
		{
			float alpha = i;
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
