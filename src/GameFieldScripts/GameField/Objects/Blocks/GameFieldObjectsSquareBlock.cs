/*
 * A four-object block with one object at each diagonal offset (±1, ±1). It reports
 * halfSquareBlockHorizontal as its type and uses the same collider size as the half-square block.
 */
using UnityEngine;

public class GameFieldObjectsSquareBlock : GameFieldObjectsBlock
{
    public override void Init(int value = 0)
    {
        gameFieldObjectsBlockType = GameFieldObjectsBlockType.halfSquareBlockHorizontal;

        base.Init();
    }

    protected override void CalculateBoxColliderSize()
    {
        boxCollider.size = new Vector3(GameFieldGrid.Instance.GetCellSize().x * 2, GameFieldGrid.Instance.GetCellSize().y * 4, 1);
        boxCollider.center = new Vector3(0, GameFieldGrid.Instance.GetCellSize().y, 0);
    }

    protected override void GenerateGameFieldObjects()
    {
        CreateGameFieldObject(new Point(1, 1));
        CreateGameFieldObject(new Point(1, -1));
        CreateGameFieldObject(new Point(-1, 1));
        CreateGameFieldObject(new Point(-1, -1));
    }
}
