using UnityEngine;
using System.Collections;

[System.Serializable]
public class FadeFromBlackAndDestroyGameObject : MonoBehaviour {

	public float startOpacity = 1f;
	public float waitOpacity = 1f;
	public float endOpacity = 0f;
	public float lengthInSec = 1f;
	public float lengthWait = 0f;
	public float lengthOutSec = 1f;
	public bool destroyGameObject = false;

	// where the fade is drawn; the whole screen unless set
	public Rect positionRect = new Rect(0, 0, 0, 0);
	public Texture2D texture;
	public int GUIDepth = -100;

	private float currentOpacity;

	public void Awake () {
		if(positionRect.width == 0 && positionRect.height == 0) positionRect = new Rect(0, 0, Screen.width, Screen.height);
		currentOpacity = startOpacity;
	}

	public IEnumerator Start () {
		if(!texture) texture = (Texture2D) Resources.Load("BlackBox", typeof(Texture2D));
		yield return StartCoroutine(Fade(startOpacity, waitOpacity, lengthInSec));
		yield return new WaitForSeconds(lengthWait);
		yield return StartCoroutine(Fade(waitOpacity, endOpacity, lengthOutSec));
		if(destroyGameObject) Destroy(gameObject);
		else Destroy(this);
	}

	public IEnumerator Fade (float from, float to, float length) {
		for(float t = 0f; t < length; t += Time.deltaTime) {
			currentOpacity = Mathf.Lerp(from, to, t / length);
			yield return null;
		}
		currentOpacity = to;
	}

	public void OnGUI () {
		GUI.depth = GUIDepth;
		Color color = GUI.color;
		color.a = currentOpacity;
		GUI.color = color;
		if(texture) GUI.DrawTexture(positionRect, texture);
		color.a = 1f;
		GUI.color = color;
	}

	public void Main () {
	}
}
