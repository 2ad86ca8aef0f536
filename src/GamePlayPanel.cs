using UnityEngine;

/// <summary>
/// The game-play panel's state: meals eaten and whether the crocodile has died.
/// </summary>
public class GamePlayPanel : MonoBehaviour
{
	public static bool GameOver;
	public static int animalsToKill;
}
