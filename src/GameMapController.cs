using UnityEngine;

/// <summary>
/// The scene's map holder, referenced by GameController; RevertMap does the building.
/// </summary>
public class GameMapController : MonoBehaviour
{
}
