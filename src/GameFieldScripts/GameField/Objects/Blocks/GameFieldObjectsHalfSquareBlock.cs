/*
 * A two-object block that places them side by side when Init gets 1 and stacked when it gets 2.
 * Any other value leaves the type as it was before.
 */
using UnityEngine;

public class GameFieldObjectsHalfSquareBlock : GameFieldObjectsBlock
{
    public override void Init(int value = 0)
    {
        if (value == 1)
        {
            gameFieldObjectsBlockType = GameFieldObjectsBlockType.halfSquareBlockHorizontal;
        }

        if (value == 2)
        {
            gameFieldObjectsBlockType = GameFieldObjectsBlockType.halfSquareBlockVertical;
        }

        // value is not forwarded because the base Init does not read it.
        base.Init();
    }

    protected override void CalculateBoxColliderSize()
    {
        // The collider is two cells wide and four tall, centered one cell above the block's
        // origin.
        boxCollider.size = new Vector3(GameFieldGrid.Instance.GetCellSize().x * 2, GameFieldGrid.Instance.GetCellSize().y * 4, 1);
        boxCollider.center = new Vector3(0, GameFieldGrid.Instance.GetCellSize().y, 0);
    }

    protected override void GenerateGameFieldObjects()
    {
        // Horizontal places objects at offsets (1,0) and (-1,0). Any other type, vertical
        // included, uses (0,1) and (0,-1).
        if (gameFieldObjectsBlockType == GameFieldObjectsBlockType.halfSquareBlockHorizontal)
        {
            CreateGameFieldObject(new Point(1, 0));
            CreateGameFieldObject(new Point(-1, 0));
        }
        else
        {
            CreateGameFieldObject(new Point(0, 1));
            CreateGameFieldObject(new Point(0, -1));
        }
    }
}
