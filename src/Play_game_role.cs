using UnityEngine;

/// <summary>
/// The game's controller on a role prefab; the shop's preview removes it, nothing is called on it.
/// </summary>
public class Play_game_role : MonoBehaviour
{
}
