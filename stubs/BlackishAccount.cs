// Plain stand-in for the studio's sign-in service (BlackishAccount), written from the scripts' calls: it only carries the game's id.
public class BlackishAccount : UnityEngine.MonoBehaviour
{
	public int gameID = 3;
}
