/*
 * Defines the abstract contract for a draggable block on the game field: Unity's event system
 * calls its drag and pointer handlers, and subclasses must supply initialisation, contents,
 * allowed drop points and locking. It also gives an overridable block type, an empty per-update
 * hook and a shared helper that turns a grid offset into a local position.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class GameFieldObjectsBlockBase : MonoBehaviour_ChangeSkin, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler, IGameFieldObjectUpdateCall
{
    /// <summary>
    /// Subclasses that do not override this report halfSquareBlockHorizontal.
    /// </summary>
    public virtual GameFieldObjectsBlockType GameFieldObjectsBlockType { get { return GameFieldObjectsBlockType.halfSquareBlockHorizontal; } }

    public abstract void Init(int value = 0);

    public abstract void SetGameFieldObjectsInBlock(List<GameFieldObjectData> value);
    public abstract void SetAvailablePositionForDrop(List<Point> value);

    public abstract void OnBeginDrag(PointerEventData eventData);

    public abstract void OnDrag(PointerEventData data);

    public abstract void OnEndDrag(PointerEventData eventData);
    public abstract void OnPointerDown(PointerEventData data);
    public abstract void OnPointerUp(PointerEventData data);

    public virtual void UpdateCall()
    {
    }

    public abstract void LockGameFieldObjectsBlock();
    public abstract void UnlockGameFieldObjectsBlock();

    /// <summary>
    /// A zero offset on an axis gives 0, and a nonzero offset n gives sign(n)·(cell/2 +
    /// (|n|−1)·cell). For example, with a cell width of 1, an offset of −2 gives −1.5.
    /// </summary>
    protected virtual Vector3 CalculateGameFieldObjectPosition(Point offset)
    {
        Vector3 result = Vector3.zero;
        result.z = -1;
        if (offset.x != 0)
        {
            result.x = Mathf.Sign(offset.x) *
                (GameFieldGrid.Instance.GetCellSize().x / 2f +
                (Mathf.Abs(offset.x) - 1) * GameFieldGrid.Instance.GetCellSize().x);
        }
        else
        {
            result.x = 0;
        }
        if (offset.y != 0)
        {
            result.y = Mathf.Sign(offset.y) *
                (GameFieldGrid.Instance.GetCellSize().y / 2f +
                (Mathf.Abs(offset.y) - 1) * GameFieldGrid.Instance.GetCellSize().y);
        }
        else
        {
            result.y = 0;
        }
        return result;
    }
}
