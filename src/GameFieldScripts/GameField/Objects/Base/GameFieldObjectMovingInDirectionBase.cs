/*
 * Moves a grid object one cell at a time along its fixed directionOfTravel until it reaches the
 * grid edge or the cell ahead holds something that is not moving the same way. Each frame
 * UpdateCall passes Time.deltaTime to MotionControl, which either slides the object toward
 * nextCellPosition or claims the next cell. MoveGameFieldObject carries leftover time across cell
 * boundaries so the speed stays constant. While crossing between cells, the object occupies both
 * its old and new cells. Activity with GameFieldObjectManager is started when placement, a match,
 * a blast or a move begins, and ended when setup settles, the object is destroyed or the stop
 * animation finishes.
 */
using DG.Tweening;
using UnityEngine;

public abstract class GameFieldObjectMovingInDirectionBase : GameFieldObjectBase
{
    [SerializeField]
    protected SpriteRenderer gameFieldObjectSpriteRenderer;

    [SerializeField]
    protected Animation animation;

    /// <summary>
    /// True from the first step into a free cell until EndMoving. Other objects read it to decide
    /// whether they may enter a cell this object holds.
    /// </summary>
    public bool isMoving;
    /// <summary>
    /// True between OccupyNextCell and FreePreviousCell, while both cells are held.
    /// </summary>
    protected bool betweenCells;
    /// <summary>
    /// Target cell of the current step. It equals cellPosition when the object is not crossing.
    /// </summary>
    protected Point nextCellPosition;
    /// <summary>
    /// World units per second. At 60 fps one frame's step is 20 / 60, about 0.33 units.
    /// </summary>
    protected const float gameFieldObjectMoveSpeed = 20f;

    public GameFieldObjectDirectionOfMoving directionOfTravel;

    /// <summary>
    /// Makes the first UpdateCall end the activity started by InitData.
    /// </summary>
    protected bool justSetted = true;

    /// <summary>
    /// Full placement: registers for updates, places the object and occupies its cell, then starts
    /// activity, which the first UpdateCall ends. InitDataInfo followed by InitDataCalls performs
    /// the same steps split in two. Reparenting to the grid container also detaches the object from
    /// whatever held it before.
    /// </summary>
    public virtual void InitData(Point CellPosition)
    {
        GameFieldObjectManager.Instance.SubscribeForUpdateCalls(this);

        cellPosition = CellPosition;
        nextCellPosition = CellPosition;

        gameObject.transform.SetParent(GameFieldGrid.Instance.gameFieldGridObjectsContainer);
        gameObject.transform.position = GameFieldGrid.Instance.CellPositionToWorldPosition(cellPosition);

        GameFieldGrid.Instance.GetGameFieldGridCell(cellPosition).OccupyCell(this);
        justSetted = true;

        GameFieldObjectManager.Instance.StartActivityOfGameFieldObject(this);
    }

    public virtual void InitDataInfo(Point CellPosition)
    {
        cellPosition = CellPosition;
        nextCellPosition = CellPosition;

        gameObject.transform.SetParent(GameFieldGrid.Instance.gameFieldGridObjectsContainer);
        gameObject.transform.position = GameFieldGrid.Instance.CellPositionToWorldPosition(cellPosition);

        GameFieldGrid.Instance.GetGameFieldGridCell(cellPosition).OccupyCell(this);
        justSetted = true;
    }

    public virtual void InitDataCalls()
    {
        GameFieldObjectManager.Instance.SubscribeForUpdateCalls(this);

        GameFieldObjectManager.Instance.StartActivityOfGameFieldObject(this);
    }

    /// <summary>
    /// The scale factor is the target size divided by the sprite renderer's bounds. For example, a
    /// 1.5-unit cell and 0.5-unit bounds give a scale of 3.
    /// </summary>
    public override void SetCellSize(Vector2 size)
    {
        gameObject.transform.localScale = new Vector3( size.x / gameFieldObjectSpriteRenderer.bounds.size.x, size.y / gameFieldObjectSpriteRenderer.bounds.size.y, gameObject.transform.localScale.z);
    }

    /// <summary>
    /// Both cells are freed because the object may be destroyed mid-step while holding cellPosition
    /// and nextCellPosition.
    /// </summary>
    protected virtual void DestroyGameFieldObject()
    {
        GameFieldObjectManager.Instance.EndingActivityOfGameFieldObject(this);
        GameFieldObjectManager.Instance.UnsubscribeForUpdateCalls(this);

        GameFieldGrid.Instance.GetGameFieldGridCell(cellPosition).FreeCell(this);
        GameFieldGrid.Instance.GetGameFieldGridCell(nextCellPosition).FreeCell(this);

        Destroy(gameObject);
    }

    public override void ShowSpawnAnimation(System.Action callBack)
    {
        callBack?.Invoke();
    }

    /// <summary>
    /// Activity is started here just before DestroyGameFieldObject ends it.
    /// </summary>
    public override void MatchGameFieldObject()
    {
        isAvailable = false;

        GameFieldObjectManager.Instance.StartActivityOfGameFieldObject(this);
        DestroyGameFieldObject();
    }

    public override void BlowUpGameFieldObject()
    {
        isAvailable = false;

        GameFieldObjectManager.Instance.StartActivityOfGameFieldObject(this);
        DestroyGameFieldObject();
    }

    /// <summary>
    /// The guard makes repeated steps within one run start activity only once.
    /// </summary>
    protected virtual void StartMoving()
    {
        if (!isMoving)
        {
            isMoving = true;
            GameFieldObjectManager.Instance.StartActivityOfGameFieldObject(this);
        }
    }

    /// <summary>
    /// Plays a direction-specific collision clip and uses a 0.6 s DOTween float as a timer. The
    /// matching end of activity comes only after the timer finishes.
    /// </summary>
    protected virtual void EndMoving()
    {
        if (isMoving)
        {
            isMoving = false;
            animation.Play("ArrowCollision" + directionOfTravel.ToString() + "Animation");

            DOVirtual.Float(0, 1, 0.6f, delegate (float value) { }).OnComplete(delegate ()
            {
                OnEndEndMovingAnimation();
            });
        }
    }

    /// <summary>
    /// Unity's overloaded null check skips the transform reset if the object was destroyed during
    /// the 0.6 s wait. The activity is still ended.
    /// </summary>
    protected virtual void OnEndEndMovingAnimation()
    {
        if (this != null)
        {
            gameFieldObjectSpriteRenderer.gameObject.transform.localScale = Vector3.one;
            gameFieldObjectSpriteRenderer.gameObject.transform.localPosition = Vector3.zero;
        }
        GameFieldObjectManager.Instance.EndingActivityOfGameFieldObject(this, false);
    }

    /// <summary>
    /// The new cell is claimed before the old one is released, so no other object can enter either
    /// cell during the step.
    /// </summary>
    protected virtual void OccupyNextCell(Point nextPosition)
    {
        nextCellPosition = nextPosition;
        betweenCells = true;
        GameFieldGrid.Instance.GetGameFieldGridCell(nextPosition).OccupyCell(this);
    }

    /// <summary>
    /// cellPosition becomes the target only on arrival.
    /// </summary>
    protected virtual void FreePreviousCell(Point prevPosition)
    {
        cellPosition = nextCellPosition;
        betweenCells = false;

        GameFieldGrid.Instance.GetGameFieldGridCell(prevPosition).FreeCell(this);
    }

    public override void UpdateCall()
    {
        if (justSetted)
        {
            GameFieldObjectManager.Instance.EndingActivityOfGameFieldObject(this, false);
            justSetted = false;
        }

        // The justSetted step runs before this check, so even an unavailable object closes its
        // placement activity.
        if (!IsAvailable())
            return;

        MotionControl(Time.deltaTime);
    }

    /// <summary>
    /// There are two cases: mid-step, keep moving; at rest on a cell, look at the neighbor ahead. A
    /// cell counts as free when it is empty or when every object on it is moving in the same
    /// direction, so a line of same-way movers advances together. GetNearPoint returning the same
    /// point is treated as the grid edge. A step where deltaTime × speed is under 0.001 is skipped,
    /// which ends the recursion with MoveGameFieldObject.
    /// </summary>
    protected virtual void MotionControl(float deltaTime)
    {
        if (isMoving && betweenCells)
        {
            if (deltaTime * gameFieldObjectMoveSpeed >= 0.001f)
                MoveGameFieldObject(deltaTime);
        }
        else
        {
            if (GameFieldGrid.Instance.GetNearPoint(cellPosition, directionOfTravel) != cellPosition)
            {
                bool emptyCell = false;

                var gameFieldGridCell = GameFieldGrid.Instance.GetGameFieldGridCell(GameFieldGrid.Instance.GetNearPoint(cellPosition, directionOfTravel));

                if (gameFieldGridCell.GameFieldObjectsOnCell.Count == 0)
                {
                    emptyCell = true;
                }

                if (gameFieldGridCell.GameFieldObjectsOnCell.Count > 0)
                {
                    if (gameFieldGridCell.GameFieldObjectsOnCell.TrueForAll((item) => (item is GameFieldObjectMovingInDirectionBase && (item as GameFieldObjectMovingInDirectionBase).isMoving 
                     && (item as GameFieldObjectMovingInDirectionBase).directionOfTravel == directionOfTravel)))
                    {
                        emptyCell = true;
                    }
                }

                if (emptyCell)
                {
                    OccupyNextCell(GameFieldGrid.Instance.GetNearPoint(cellPosition, directionOfTravel));
                    StartMoving();

                    // Spends the rest of this frame's time on the new step at once.
                    if (deltaTime * gameFieldObjectMoveSpeed >= 0.001f)
                        MotionControl(deltaTime);
                }
                else
                {
                    EndMoving();
                }
            }
            else
            {
                EndMoving();
            }
        }
    }

    protected virtual void MoveGameFieldObject(float deltaTime)
    {
        Vector3 curPosition = gameObject.transform.position.ToXYVector3();
        Vector3 nextPosition = GameFieldGrid.Instance.CellPositionToWorldPosition(nextCellPosition);
        gameObject.transform.position = Vector3.MoveTowards(curPosition, nextPosition, gameFieldObjectMoveSpeed * deltaTime);

        // Time left over after reaching the target. For example, deltaTime 0.05 gives a 1.0-unit
        // step; with 0.4 units to go, unUsedTime = (1.0 − 0.4) / 20 = 0.03 s. The value is
        // negative when the target is not yet reached, and it is then unused.
        float unUsedTime = (gameFieldObjectMoveSpeed * deltaTime - Vector3.Distance(curPosition, nextPosition)) / gameFieldObjectMoveSpeed;

        // Arrival test. On arrival the previous cell is freed and the leftover time is spent
        // choosing and starting the next step.
        if (Vector3.Distance(gameObject.transform.position.ToXYVector3(), GameFieldGrid.Instance.CellPositionToWorldPosition(nextCellPosition)) < 0.001f)
        {
            FreePreviousCell(cellPosition);

            MotionControl(unUsedTime);
        }
    }

    public override void EnableDisableGameFieldObject(bool value)
    {
        if (value)
        {
            gameFieldObjectSpriteRenderer.color = Color.white;
        }
        else
        {
            // Disabled objects are drawn at half alpha.
            gameFieldObjectSpriteRenderer.color = new Color(1, 1, 1, 0.5f);
        }
    }

    /// <summary>
    /// Preview copies are drawn at 0.3 alpha.
    /// </summary>
    public override void EnableFinalPositionPointerMode()
    {
        gameFieldObjectSpriteRenderer.color = new Color(1, 1, 1, 0.3f);
    }
}
