using UnityEngine;

public class GameInputHanderl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		OnTap();
	}

	/// <summary>
	/// On a click, turns the ball only when it currently stands on a turn tile; clicks anywhere
	/// else are ignored.
	/// </summary>
	void OnTap(){
		if(Input.GetMouseButtonDown(0))
		{
			if(Ball.theBall && Ball.theBall.CurrentTile != null && Ball.theBall.CurrentTile as Tile_TurnDirection)
			{
				Tile_TurnDirection turnDirTile = Ball.theBall.CurrentTile as Tile_TurnDirection;
				Ball.theBall.RefreshRoleDirection(turnDirTile.m_turnDirection);
			} 
		}
	}
}
