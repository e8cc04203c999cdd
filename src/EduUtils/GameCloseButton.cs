using UnityEngine;

/// <summary>
/// Marks a game's close button, so characters that react to clicks ignore clicks on it.
/// </summary>
public class GameCloseButton : MonoBehaviour
{
}
