using UnityEngine;

public class GameGUI : MonoBehaviour
{
	public GameGUI()
	{
	}

	private void OnGUI()
	{
	}
}
