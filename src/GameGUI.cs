/*
 * Has an empty OnGUI handler, so it draws nothing in any GUI pass.
 */
using UnityEngine;

public class GameGUI : MonoBehaviour
{
	private void OnGUI()
	{
	}
}
