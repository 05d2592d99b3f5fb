using UnityEngine;

public static class StateNames
{
    public const string InGameState = "InGameState";
}

/// <summary>
/// The game's states. Entering the in-game state creates the GameController (which builds the
/// ball, the camera and the first level) if there is none.
/// </summary>
public class GameApp
{
    public string m_curState;

    public void ActiveState(string stateName)
    {
        m_curState = stateName;
        if (stateName == StateNames.InGameState && GameController.m_gameControl == null)
        {
            new GameObject("GameController").AddComponent<GameController>();
        }
    }
}
