/*
 * A draggable block of a few directional objects that waits on the panel to be placed on the grid.
 * Pressing it locks the other blocks and lifts it three cell heights above the pointer. Each drag
 * event maps every object to the cell under it, checks whether the whole block may drop there, and
 * simulates where each object would slide to, painting that path on the grid. Releasing drops the
 * objects onto the grid when the check passed, or returns the block to the panel otherwise. A
 * non-null settedAvailablePositionForDrop turns on tutorial mode: only its cells accept the drop,
 * they are highlighted, and a hand pointer and info panel are shown.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class GameFieldObjectsBlock : GameFieldObjectsBlockBase
{
    [SerializeField]
    protected BoxCollider boxCollider;

    [SerializeField]
    protected GameObject gameFieldObjectsFinalPositionContainer;

    protected GameFieldObjectsBlockType gameFieldObjectsBlockType;

    /// <summary>
    /// Preset contents from SetGameFieldObjectsInBlock. Null means Init generates the contents
    /// instead.
    /// </summary>
    protected List<GameFieldObjectData> settedGameFieldObjectsInBlock = null;
    /// <summary>
    /// Tutorial drop cells. Null means any free cells on the grid are allowed.
    /// </summary>
    protected List<Point> settedAvailablePositionForDrop = null;

    /// <summary>
    /// True when every object is over the grid, even if a cell is taken. It is used to pick the
    /// failed-drop sound.
    /// </summary>
    protected bool blockFullyPlacedOnGameField;

    protected bool beginDrag;
    /// <summary>
    /// Result of the last CheckDropPosition. OnDrop places the block only when it is true.
    /// </summary>
    protected bool blockEnableDisableState = true;

    /// <summary>
    /// Added to the pointer's world position while dragging.
    /// </summary>
    protected Vector3 positionOffset = Vector3.zero;

    /// <summary>
    /// gameFieldObjectsList, gameFieldObjectPointsList and gameFieldObjectsFinalPositionPointerList
    /// are filled together and kept index-aligned.
    /// </summary>
    protected List<GameFieldObjectBase> gameFieldObjectsList = new List<GameFieldObjectBase>();
    protected List<GameFieldObjectBase> gameFieldObjectsFinalPositionPointerList = new List<GameFieldObjectBase>();

    /// <summary>
    /// Cell under each object, or (-1, -1) when the object is off the grid.
    /// </summary>
    protected List<Point> gameFieldObjectPointsList = new List<Point>();

    public override GameFieldObjectsBlockType GameFieldObjectsBlockType { get { return gameFieldObjectsBlockType; } }

    /// <summary>
    /// The preset lists must be set before calling Init, since it reads them once. Objects are
    /// created before the collider is sized and the preview is hidden.
    /// </summary>
    public override void Init(int value = 0)
    {

        if (settedGameFieldObjectsInBlock != null)
        {
            settedGameFieldObjectsInBlock.ForEach(item =>
            CreateGameFieldObject(item));
        }
        else
        {
            GenerateGameFieldObjects();
        }

        CalculateBoxColliderSize();
        gameFieldObjectsFinalPositionContainer.SetActive(false);
        GameFieldObjectManager.Instance.SubscribeForUpdateCalls(this);
        ChangeSkin(PlayerProfile.GameSkinType, -1);

        ShowHandPointerAnimation();
        ChangeSpritedAvailablePositionForDrop(GameFieldGridCell.eGameFieldGridCellSpriteType.Tutorial);
        ShowTutorialInfo();
    }

    public override void SetGameFieldObjectsInBlock(List<GameFieldObjectData> value)
    {
        settedGameFieldObjectsInBlock = value;
    }

    public override void SetAvailablePositionForDrop(List<Point> value)
    {
        settedAvailablePositionForDrop = value;
    }

    protected void ChangeSpritedAvailablePositionForDrop(GameFieldGridCell.eGameFieldGridCellSpriteType spriteType)
    {
        if (settedAvailablePositionForDrop != null)
        {
            settedAvailablePositionForDrop.ForEach(item =>
            GameFieldGrid.Instance.GetGameFieldGridCell(item, false).ChangeSpriteType(spriteType));
        }
    }

    protected void ShowHandPointerAnimation()
    {
        if (settedAvailablePositionForDrop != null)
        {
            GameFieldTutorialManager.Instance.ShowHandPointer(true);
            Vector3 position = Vector3.zero;
            // The hand pointer aims at the centroid of the tutorial cells; for example, cells at
            // world x 1 and 3 give x 2. z is zeroed before dividing.
            settedAvailablePositionForDrop.ForEach(item =>
            position += GameFieldGrid.Instance.CellPositionToWorldPosition(item));
            position.z = 0f;
            position /= settedAvailablePositionForDrop.Count;

            GameFieldTutorialManager.Instance.HandPointerMoveToPosition(position);
        }
    }

    protected void HideHandPointerAnimation(bool onFade = true)
    {
        if (settedAvailablePositionForDrop != null)
        {
            GameFieldTutorialManager.Instance.HideHandPointer(onFade);
        }
    }

    protected void ShowTutorialInfo()
    {
        if (settedAvailablePositionForDrop != null)
        {
            GameFieldTutorialManager.Instance.ShowInfoPanel();
        }
    }

    protected void HideTutorialInfo()
    {
        if (settedAvailablePositionForDrop != null)
        {
            GameFieldTutorialManager.Instance.HideInfoPanel();
        }
    }

    protected virtual void CalculateBoxColliderSize()
    {
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
    }

    public override void OnDrag(PointerEventData eventData)
    {
        CalculateOnDragData(eventData);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Drag data is calculated at once, so the block jumps to the pointer on press rather than on
    /// the first drag.
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData)
    {
        GameFieldObjectPanel.Instance.LockAnotherGameFieldObjectsBlocks(this);

        beginDrag = true;
        positionOffset = new Vector3(0, GameFieldGrid.Instance.GetCellSize().y * 3f, 0);

        CalculateOnDragData(eventData);

        GameFieldTutorialManager.Instance.HideHandPointer(true);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        GameFieldObjectPanel.Instance.UnlockAnotherGameFieldObjectsBlocks(this);

        beginDrag = false;
        OnDrop();
    }

    protected virtual void CalculateOnDragData(PointerEventData eventData)
    {
        // The depth is the negated camera z, which is the distance to the z = 0 plane for a camera
        // at negative z looking along +z.
        Vector3 eventPosition = GameFieldCameraController.GameCamera.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, -GameFieldCameraController.GameCamera.transform.position.z));

        gameObject.transform.position = eventPosition + positionOffset;

        for (int i = 0; i < gameFieldObjectsList.Count; i++)
        {
            if (GameFieldGrid.Instance.PositionIsInGameFieldGrid(gameFieldObjectsList[i].gameObject.transform.position))
            {
                gameFieldObjectPointsList[i] = GameFieldGrid.Instance.WorldPositionToCellPosition(gameFieldObjectsList[i].gameObject.transform.position);
            }
            else
            {
                gameFieldObjectPointsList[i] = new Point(-1, -1);
            }
        }

        // CheckDropPosition runs first because the preview step reads the container's active state
        // that it sets.
        CheckDropPosition();
        CalculateDropZone();
        CalculateGameFieldObjectsFinalPosition();
    }

    /// <summary>
    /// Used while another block is dragged: tutorial highlights, hand and panel are hidden, the
    /// collider is turned off so the block gets no pointer events, and its objects are faded.
    /// </summary>
    public override void LockGameFieldObjectsBlock()
    {
        ChangeSpritedAvailablePositionForDrop(GameFieldGridCell.eGameFieldGridCellSpriteType.Normal);
        HideHandPointerAnimation(false);
        HideTutorialInfo();
        boxCollider.enabled = false;
        gameFieldObjectsList.ForEach(item => item.EnableDisableGameFieldObject(false));
    }

    public override void UnlockGameFieldObjectsBlock()
    {
        ChangeSpritedAvailablePositionForDrop(GameFieldGridCell.eGameFieldGridCellSpriteType.Tutorial);
        ShowHandPointerAnimation();
        ShowTutorialInfo();
        boxCollider.enabled = true;
        gameFieldObjectsList.ForEach(item => item.EnableDisableGameFieldObject(true));
    }

    public override void UpdateCall()
    {
        // The base update runs only while the block is held.
        if (!beginDrag)
            return;

        base.UpdateCall();
    }

    /// <summary>
    /// Success path: objects are handed to the grid, then the block leaves the updates and the
    /// panel and is destroyed. Failure path: tutorial hints, the hidden preview and full opacity
    /// are restored, and the refusal sound plays only when the block was entirely over the grid.
    /// </summary>
    protected virtual void OnDrop()
    {
        GameFieldGrid.Instance.SetNormalGameFieldGridCellsSpriteType();
        if (blockEnableDisableState)
        {
            HideTutorialInfo();
            AudioController.PlaySound(eSoundClip.InstalBlock);

            SetGameFieldObjectsOnGameField();

            GameFieldObjectManager.Instance.UnsubscribeForUpdateCalls(this);
            GameFieldObjectPanel.Instance.RemoveGameFieldObjectsBlock(this);
            Destroy(gameObject);
        }
        else
        {
            ChangeSpritedAvailablePositionForDrop(GameFieldGridCell.eGameFieldGridCellSpriteType.Tutorial);
            ShowHandPointerAnimation();
            ShowTutorialInfo();

            if (blockFullyPlacedOnGameField)
            {
                AudioController.PlaySound(eSoundClip.CanNotInstal);
            }

            EnableDisableGameFieldObjectsFinalPositionContainer(false);
            EnableDisableBlock(true);

            GameFieldObjectPanel.Instance.ReturnGameFieldObjectsBlock(this);
        }
    }

    protected virtual void SetGameFieldObjectsOnGameField()
    {
        // Counts one level step per placed block.
        GameFieldManager.Instance.AddLevelStep();
        foreach (GameFieldObjectMovingInDirectionBase item in gameFieldObjectsList)
        {
            Point itemCell = GameFieldGrid.Instance.WorldPositionToCellPosition(item.gameObject.transform.position);
            // InitData reparents each object to the grid container, so destroying the block
            // afterward does not destroy them. The cell is read from the object's world position
            // after the drag.
            item.InitData(itemCell);
        }
        gameFieldObjectsList.Clear();
    }

    /// <summary>
    /// Sums the world centers of the cells, starting from z = -0.5, and stops at the first off-grid
    /// object. x and y are averaged only when every object is on the grid; for example, cells
    /// centered at (0,0) and (2,0) give (1, 0, -0.5).
    /// </summary>
    protected virtual Vector3 CalculateDropZone()
    {
        Vector3 result = new Vector3(0, 0, -0.5f);
        bool enableDropZone = true;
        for (int i = 0; i < gameFieldObjectPointsList.Count; i++)
        {
            if (gameFieldObjectPointsList[i] != new Point(-1, -1))
            {
                result += GameFieldGrid.Instance.CellPositionToWorldPosition(gameFieldObjectPointsList[i]);
            }
            else
            {
                enableDropZone = false;
                break;
            }
        }

        if (enableDropZone)
            result = new Vector3(result.x / gameFieldObjectPointsList.Count, result.y / gameFieldObjectPointsList.Count, result.z);

        blockFullyPlacedOnGameField = enableDropZone;

        return result;
    }

    /// <summary>
    /// A drop is possible only if every object lies on a grid cell with nothing on it. In tutorial
    /// mode each cell must also be in settedAvailablePositionForDrop. The result shows or hides the
    /// preview and fades or restores the objects.
    /// </summary>
    protected virtual void CheckDropPosition()
    {
        bool fullPossible = true;

        if (settedAvailablePositionForDrop == null)
        {
            for (int i = 0; i < gameFieldObjectsList.Count; i++)
            {
                if (GameFieldGrid.Instance.PointIsInGridRange(gameFieldObjectPointsList[i]))
                {
                    if (GameFieldGrid.Instance.GetGameFieldGridCell(gameFieldObjectPointsList[i]).GameFieldObjectsOnCell.Count > 0)
                    {
                        fullPossible = false;
                    }
                }
                else
                {
                    fullPossible = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < gameFieldObjectsList.Count; i++)
            {
                if (GameFieldGrid.Instance.PointIsInGridRange(gameFieldObjectPointsList[i]) && settedAvailablePositionForDrop.Exists(item => item == gameFieldObjectPointsList[i]))
                {
                    if (GameFieldGrid.Instance.GetGameFieldGridCell(gameFieldObjectPointsList[i]).GameFieldObjectsOnCell.Count > 0)
                    {
                        fullPossible = false;
                    }
                }
                else
                {
                    fullPossible = false;
                }
            }
        }

        EnableDisableGameFieldObjectsFinalPositionContainer(fullPossible);
        EnableDisableBlock(fullPossible);
    }

    protected virtual void CalculateGameFieldObjectsFinalPosition()
    {
        // Grid sprites are reset and tutorial cells repainted on every call, so stale trail marks
        // disappear.
        GameFieldGrid.Instance.SetNormalGameFieldGridCellsSpriteType();
        ChangeSpritedAvailablePositionForDrop(GameFieldGridCell.eGameFieldGridCellSpriteType.Tutorial);

        if (gameFieldObjectsFinalPositionContainer.activeSelf)
        {
            List<Point> trailPoints = new List<Point>();

            // Pointers start on the cells under the dragged objects.
            for (int i = 0; i < gameFieldObjectsFinalPositionPointerList.Count; i++)
            {
                gameFieldObjectsFinalPositionPointerList[i].gameObject.transform.position = GameFieldGrid.Instance.CellPositionToWorldPosition(gameFieldObjectPointsList[i]);
                trailPoints.Add(gameFieldObjectPointsList[i]);
            }

            // Repeats passes until one moves nothing. Each pointer slides along its direction
            // while the cell ahead exists, holds no object and holds no other pointer; any object
            // on the cell stops it, whereas MotionControl lets objects pass through same-way
            // movers. Example: two right-moving pointers side by side with the rear one at index
            // 0. In the first pass, index 0 is blocked by index 1, which slides to the edge; the
            // next pass lets index 0 follow.
            bool moved = true;
            while (moved)
            {
                moved = false;
                for (int i = 0; i < gameFieldObjectsFinalPositionPointerList.Count; i++)
                {
                    bool moveThisElement = true;
                    while (moveThisElement)
                    {
                        moveThisElement = false;
                        Point curPoint = GameFieldGrid.Instance.WorldPositionToCellPosition(gameFieldObjectsFinalPositionPointerList[i].gameObject.transform.position);
                        Point nextPosition = GameFieldGrid.Instance.GetNearPoint(curPoint, (gameFieldObjectsFinalPositionPointerList[i] as GameFieldObjectMovingInDirectionBase).directionOfTravel);
                        if (nextPosition != curPoint)
                        {
                            if (GameFieldGrid.Instance.GetGameFieldGridCell(nextPosition, false).GameFieldObjectsOnCell.Count == 0)
                            {
                                if (gameFieldObjectsFinalPositionPointerList.TrueForAll((item) =>
                                GameFieldGrid.Instance.WorldPositionToCellPosition(item.gameObject.transform.position) != nextPosition))
                                {
                                    moved = true;
                                    moveThisElement = true;
                                    gameFieldObjectsFinalPositionPointerList[i].gameObject.transform.position = GameFieldGrid.Instance.CellPositionToWorldPosition(nextPosition);
                                    trailPoints.Add(nextPosition);
                                }
                            }
                        }
                    }
                }
            }

            // Start cells and every visited cell are painted as trail.
            trailPoints.ForEach(item => GameFieldGrid.Instance.GetGameFieldGridCell(item, false).ChangeSpriteType(GameFieldGridCell.eGameFieldGridCellSpriteType.Trail));
        }
    }

    /// <summary>
    /// Applies only on change, so per-frame drag events don't repaint every object.
    /// </summary>
    protected virtual void EnableDisableBlock(bool value)
    {
        if (blockEnableDisableState != value)
        {
            gameFieldObjectsList.ForEach(item => item.EnableDisableGameFieldObject(value));
            blockEnableDisableState = value;
        }
    }

    protected virtual void EnableDisableGameFieldObjectsFinalPositionContainer(bool value)
    {
        if (gameFieldObjectsFinalPositionContainer.activeSelf != value)
        {
            gameFieldObjectsFinalPositionContainer.SetActive(value);
        }
    }

    protected virtual void GenerateGameFieldObjects()
    {
    }

    /// <summary>
    /// Rolls a random value in [0, 100]: below 4.5 gives a booster bomb, below 9 a rainbow arrow,
    /// and anything else a plain arrow. That is about 4.5 %, 4.5 % and 91 %.
    /// </summary>
    protected virtual void CreateGameFieldObject(Point offset)
    {
        GameFieldObjectMovingInDirectionBase gameFieldObject = null;

        var randomValue = UnityEngine.Random.Range(0f, 100f);
        if (randomValue < 4.5f)
        {
            gameFieldObject = GameFieldObjectManager.Instance.CreateRandomGameFieldBoosterBomb();
        }
        else if (randomValue < 9f)
        {
            gameFieldObject = GameFieldObjectManager.Instance.CreateRandomGameFieldArrowRainbow();
        }
        else
        {
            gameFieldObject = GameFieldObjectManager.Instance.CreateRandomGameFieldArrow();
        }

        gameFieldObject.gameObject.transform.SetParent(gameObject.transform);

        gameFieldObject.gameObject.transform.localPosition = CalculateGameFieldObjectPosition(offset);

        gameFieldObjectsList.Add(gameFieldObject);
        // The point is added right after the object so its index matches gameFieldObjectsList.
        gameFieldObjectPointsList.Add(GameFieldGrid.Instance.WorldPositionToCellPosition(gameFieldObject.gameObject.transform.position));

        CreateGameFieldObjectFinalPositionPointer(gameFieldObject);
    }

    /// <summary>
    /// Same as the random version, except that the object type and offset come from the preset
    /// data.
    /// </summary>
    protected virtual void CreateGameFieldObject(GameFieldObjectData gameFieldObjectData)
    {
        GameFieldObjectMovingInDirectionBase gameFieldObject = GameFieldObjectManager.Instance.CreateGameFieldObject(gameFieldObjectData);

        gameFieldObject.gameObject.transform.SetParent(gameObject.transform);

        gameFieldObject.gameObject.transform.localPosition = CalculateGameFieldObjectPosition(gameFieldObjectData.position);

        gameFieldObjectsList.Add(gameFieldObject);
        gameFieldObjectPointsList.Add(GameFieldGrid.Instance.WorldPositionToCellPosition(gameFieldObject.gameObject.transform.position));

        CreateGameFieldObjectFinalPositionPointer(gameFieldObject);
    }

    /// <summary>
    /// Builds a preview twin of the same kind and direction, plus color for arrows, parents it to
    /// the preview container, fades it, and appends it at the same index as its object.
    /// </summary>
    protected virtual void CreateGameFieldObjectFinalPositionPointer(GameFieldObjectMovingInDirectionBase gameFieldObject)
    {
        GameFieldObjectMovingInDirectionBase finalPositionPointer = null;

        if (gameFieldObject is GameFieldArrow)
        {
            finalPositionPointer = GameFieldObjectManager.Instance.CreateGameFieldArrow(gameFieldObject.directionOfTravel, (gameFieldObject as GameFieldArrow).arrowColor);
        }

        if (gameFieldObject is GameFieldBoosterBomb)
        {
            finalPositionPointer = GameFieldObjectManager.Instance.CreateGameFieldBoosterBomb(gameFieldObject.directionOfTravel);
        }

        finalPositionPointer.gameObject.transform.SetParent(gameFieldObjectsFinalPositionContainer.transform);
        finalPositionPointer.EnableFinalPositionPointerMode();
        gameFieldObjectsFinalPositionPointerList.Add(finalPositionPointer);
    }
}
