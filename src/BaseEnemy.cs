using UnityEngine;

/// <summary>
/// An obstacle on the path. Its colliders named "death" (or "stumbledeath") end the run when the
/// ball touches them; the ball also tells the enemy through these hooks.
/// </summary>
public class BaseEnemy : BaseElement
{
    public override User.TileMap.TileObjectType GetTileObjectType { get { return User.TileMap.TileObjectType.Enemy; } }

    public virtual void TriggerEnter(Ball ball)
    {
    }

    public virtual void TriggerEnter(Collider collider)
    {
    }
}
