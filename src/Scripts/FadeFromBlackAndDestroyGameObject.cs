using UnityEngine;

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
	private float elapsed;

	public void Awake () {
		if(positionRect.width == 0 && positionRect.height == 0) positionRect = new Rect(0, 0, Screen.width, Screen.height);
		currentOpacity = startOpacity;
	}

	public void Start () {
		if(!texture) texture = (Texture2D) Resources.Load("BlackBox", typeof(Texture2D));
	}

	// driven by the time it has run while its object is active, so a fade switched off mid-way carries on when it is back
	public void Update () {
		elapsed += Time.deltaTime;
		float outStart = lengthInSec + lengthWait;
		if(elapsed < lengthInSec) currentOpacity = Mathf.Lerp(startOpacity, waitOpacity, elapsed / lengthInSec);
		else if(elapsed < outStart) currentOpacity = waitOpacity;
		else if(elapsed < outStart + lengthOutSec) currentOpacity = Mathf.Lerp(waitOpacity, endOpacity, (elapsed - outStart) / lengthOutSec);
		else {
			currentOpacity = endOpacity;
			if(destroyGameObject) Destroy(gameObject);
			else Destroy(this);
		}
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
