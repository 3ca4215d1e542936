/*
 * Keeps a grid cell's sprite and the list of field objects standing on it. Init stores the cell's
 * grid position, and SetCellSize scales the cell so its sprite fills the requested size.
 * ChangeSkin and ChangeSpriteType each keep the other current setting and pass through
 * ChangeSprite, which loads a texture only when the pair changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameFieldGridCell : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer spriteRenderer;

    private Vector2 cellSize;

    public Point positionInFieldGrid; // координаты ячейки в сетке позиций

    private eGameSkinType gameSkinType;

    private List<GameFieldObjectBase> gameFieldObjectsOnCell = new List<GameFieldObjectBase>();
    public List<GameFieldObjectBase> GameFieldObjectsOnCell
    {
        get
        {
            return gameFieldObjectsOnCell;
        }
    }

    public enum eGameFieldGridCellSpriteType
    {
        Normal = 0,
        Trail = 1,
        Tutorial = 2
    }
    /// <summary>
    /// Starts as Normal, so a first ChangeSprite call that matches the default fields loads
    /// nothing.
    /// </summary>
    private eGameFieldGridCellSpriteType gameFieldGridCellSpriteType;

    public void Init(Point position)
    {
        positionInFieldGrid = position;
    }

    public void SetCellSize(Vector2 size)
    {
        cellSize = size;
        // Divides the target size by the sprite's current rendered bounds and keeps z; for
        // example, a size of 1x1 with bounds of 2x2 gives a scale of 0.5.
        gameObject.transform.localScale = new Vector3(size.x / spriteRenderer.bounds.size.x, size.y / spriteRenderer.bounds.size.y, gameObject.transform.localScale.z);
    }

    public void OccupyCell(GameFieldObjectBase gameFieldObject)
    {
        // Duplicates are allowed, and FreeCell removes only one matching entry per call.
        gameFieldObjectsOnCell.Add(gameFieldObject);
    }

    public void FreeCell(GameFieldObjectBase gameFieldObject)
    {
        gameFieldObjectsOnCell.Remove(gameFieldObject);
    }

    public void ClearCellData()
    {
        gameFieldObjectsOnCell.Clear();
    }

    public void ChangeSkin(eGameSkinType SkinType)
    {
        ChangeSprite(SkinType, gameFieldGridCellSpriteType);
    }

    public void ChangeSpriteType(eGameFieldGridCellSpriteType SpriteType)
    {
        ChangeSprite(gameSkinType, SpriteType);
    }

    private void ChangeSprite(eGameSkinType SkinType, eGameFieldGridCellSpriteType SpriteType)
    {
        if (gameSkinType != SkinType || gameFieldGridCellSpriteType != SpriteType)
        {
            // The texture path is built from both enum names, for example
            // "Textures/Field_Cell_<skin>_Trail".
            spriteRenderer.sprite = Resources.Load<Sprite>("Textures/Field_Cell_" + SkinType.ToString() + "_" + SpriteType.ToString());
            gameSkinType = SkinType;
            gameFieldGridCellSpriteType = SpriteType;
        }
    }
}
