/*
 * Owns the field's cell components in a 2D array and converts between cell indices and world
 * positions. Init builds one cell per index from a Resources prefab. The geometry comes from the
 * background sprite's world bounds: the field is centred on the world origin, and each cell is
 * that size divided by the cell counts. Range checks, neighbour queries, skin changes and sprite
 * resets all read gameGrid, which exists only after Init. Of these, only ClearGameFieldGrid
 * tolerates a missing grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameFieldGrid : MonoBehaviour_ChangeSkin
{
    [SerializeField]
    private Point cellsInGameField;
    public Point CellsInGameField
    {
        get
        {
            return cellsInGameField;
        }
    }

    [SerializeField]
    private SpriteRenderer gameFieldGridBackgroundImage;


    [SerializeField]
    private Transform gameFieldGridCellsContainer;

    //контейнер игровых объектов
    [SerializeField]
    public Transform gameFieldGridObjectsContainer;

    /// <summary>
    /// The array is indexed [x, y], with x from 0 to width-1 and y from 0 to height-1; y grows
    /// upward in world space.
    /// </summary>
    GameFieldGridCell[,] gameGrid;

    /// <summary>
    /// GameFieldManager.Init assigns this before calling Init.
    /// </summary>
    private static GameFieldGrid instance;
    public static GameFieldGrid Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    [SerializeField]
    private List<MonoBehaviour_ChangeSkin> gameObjectChangeSkinList = new List<MonoBehaviour_ChangeSkin>();

    public void Init()
    {
        var width = cellsInGameField.x;
        var height = cellsInGameField.y;

        gameGrid = new GameFieldGridCell[width, height];

        // The prefab is loaded once and instantiated for every cell.
        GameObject gameFieldGridCellPrefab = Resources.Load<GameObject>("GameField/GameFieldGrid/GameFieldGridCell");

        for (int i = 0; i < gameGrid.GetLength(0); i++)
        {
            for (int j = 0; j < gameGrid.GetLength(1); j++)
            {
                var gameFieldGridCellObject = Instantiate(gameFieldGridCellPrefab);

                Vector3 cellPosition = CellPositionToWorldPosition(new Point(i, j));
                gameFieldGridCellObject.transform.position = new Vector3(cellPosition.x, cellPosition.y, -0.1f);

                GameFieldGridCell gameFieldGridCell = gameFieldGridCellObject.GetComponent<GameFieldGridCell>();
                gameFieldGridCell.SetCellSize(GetCellSize());
                // SetParent keeps the world position by default, so the position set above
                // survives parenting.
                gameFieldGridCellObject.transform.SetParent(gameFieldGridCellsContainer);
                gameFieldGridCell.Init(new Point(i, j));
                gameGrid[i, j] = gameFieldGridCell;
            }
        }

        // Applies the profile's current skin to the new cells, passing a transition time of -1.
        ChangeSkin(PlayerProfile.GameSkinType, -1);
    }

    public void ClearGameFieldGrid()
    {
        if (gameGrid != null)
        {
            for (int i = 0; i < gameGrid.GetLength(0); i++)
            {
                for (int j = 0; j < gameGrid.GetLength(1); j++)
                {
                    // Resets each cell's data but keeps the cell objects, so Init is not needed
                    // again.
                    gameGrid[i, j].ClearCellData();
                }
            }
        }
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        for (int i = 0; i < gameGrid.GetLength(0); i++)
        {
            for (int j = 0; j < gameGrid.GetLength(1); j++)
            {
                gameGrid[i, j].ChangeSkin(skinType);
            }
        }

        gameObjectChangeSkinList.ForEach(item => item.ChangeSkin(skinType, transitionTime));
    }

    public void SetNormalGameFieldGridCellsSpriteType()
    {
        for (int i = 0; i < gameGrid.GetLength(0); i++)
        {
            for (int j = 0; j < gameGrid.GetLength(1); j++)
            {
                gameGrid[i, j].ChangeSpriteType(GameFieldGridCell.eGameFieldGridCellSpriteType.Normal);
            }
        }
    }

    /// <summary>
    /// With checkRange false, the bounds check is skipped, and an out-of-range point throws
    /// IndexOutOfRangeException instead of logging and returning null.
    /// </summary>
    public GameFieldGridCell GetGameFieldGridCell(Point position, bool checkRange = true)
    {
        if (!checkRange || PointIsInGridRange(position))
        {
            return gameGrid[position.x, position.y];
        }
        else
        {
            Debug.LogError("[GameFieldGrid:GetGameFieldGridCell]: Invalid cell position: (" + position.x + "," + position.y + ")");
            return null;
        }
    }

    //Проверка на то принадлежит ли точка игровому полю
    public bool PointIsInGridRange(Point point)
    {
        return point.x >= 0 && point.x < gameGrid.GetLength(0) && point.y >= 0 && point.y < gameGrid.GetLength(1);
    }

    //Получить размер игрового поля
    public Vector2 GetGameFieldSize()
    {
        Vector2 gameFieldSize = new Vector2(gameFieldGridBackgroundImage.bounds.size.x, gameFieldGridBackgroundImage.bounds.size.y);

        return gameFieldSize;
    }

    //Получить размер ячейки в игровом поле
    public Vector2 GetCellSize()
    {
        // For example, an 8x10 background with 8x10 cells gives 1x1 cells.
        Vector2 cellSize = new Vector2(GetGameFieldSize().x / cellsInGameField.x, GetGameFieldSize().y / cellsInGameField.y);

        return cellSize;
    }

    //Перевод позиции ячейки в мировую позицию
    public Vector3 CellPositionToWorldPosition(Vector2 position)
    {
        Vector3 worldPosition = new Vector3();
        // Gives the cell centre relative to the world origin, ignoring this object's transform.
        // For example, with a field 8 wide and 8 columns, x=0 gives 1*0.5-4 = -3.5 and x=7 gives
        // 3.5.
        worldPosition.x = GetCellSize().x * (position.x + 0.5f) - GetGameFieldSize().x / 2;
        worldPosition.y = GetCellSize().y * (position.y + 0.5f) - GetGameFieldSize().y / 2;

        return worldPosition;
    }

    public Vector3 CellPositionToWorldPosition(Point position)
    {
        return CellPositionToWorldPosition(new Vector2(position.x, position.y));
    }

    //Перевод мировой позиции в позицию ячейки
    public Point WorldPositionToCellPosition(Vector3 position)
    {
        Point cellPosition = new Point();
        // The inverse of CellPositionToWorldPosition. The cast truncates toward zero, so -3.5
        // gives (0.5)/1 = 0, and a point slightly left of the field, such as -4.2, also gives
        // column 0 instead of -1.
        cellPosition.x = (int)((position.x + GetGameFieldSize().x / 2) / GetCellSize().x);
        cellPosition.y = (int)((position.y + GetGameFieldSize().y / 2) / GetCellSize().y);

        return cellPosition;
    }

    //Проверка на то, что позиция(logical) находится в пределах игрового поля
    public bool PositionIsInGameFieldGrid(Vector3 position)
    {
        // The bounds are strict, so a point exactly on the field's edge counts as outside.
        bool result = false;

        if (position.x > -GetGameFieldSize().x / 2)
        {
            if (position.x < GetGameFieldSize().x / 2)
            {
                if (position.y > -GetGameFieldSize().y / 2)
                {
                    if (position.y < GetGameFieldSize().y / 2)
                    {
                        result = true;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the original position unchanged when the step would leave the grid or the direction
    /// matches none of the four cases.
    /// </summary>
    public Point GetNearPoint(Point position, GameFieldObjectDirectionOfMoving direction)
    {
        Point nearPoint = position;

        switch (direction)
        {
            case GameFieldObjectDirectionOfMoving.Up:
                {
                    nearPoint = new Point(position.x, position.y + 1);
                    break;
                }

            case GameFieldObjectDirectionOfMoving.Right:
                {
                    nearPoint = new Point(position.x + 1, position.y);
                    break;
                }

            case GameFieldObjectDirectionOfMoving.Down:
                {
                    nearPoint = new Point(position.x, position.y - 1);
                    break;
                }

            case GameFieldObjectDirectionOfMoving.Left:
                {
                    nearPoint = new Point(position.x - 1, position.y);
                    break;
                }
        }

        if (PointIsInGridRange(nearPoint))
        {
            return nearPoint;
        }
        else
        {
            return position;
        }
    }

    /// <summary>
    /// Collects the in-range 4-neighbours of all given points without repeats, in +x, -x, +y, -y
    /// order for each point. Input points next to each other appear in the result too.
    /// </summary>
    public List<Point> GetNeighbours(List<Point> points)
    {
        List<Point> neighbours = new List<Point>();

        foreach (Point point in points)
        {
            var pointNeighbours = new List<Point>();
            pointNeighbours.Add(new Point(point.x + 1, point.y));
            pointNeighbours.Add(new Point(point.x - 1, point.y));
            pointNeighbours.Add(new Point(point.x, point.y + 1));
            pointNeighbours.Add(new Point(point.x, point.y - 1));

            foreach (Point pointNeighbour in pointNeighbours)
            {
                if (pointNeighbour.x >= 0 && pointNeighbour.x < gameGrid.GetLength(0))
                {
                    if (pointNeighbour.y >= 0 && pointNeighbour.y < gameGrid.GetLength(1))
                    {
                        if (neighbours.IndexOf(pointNeighbour) == -1)
                        {
                            neighbours.Add(pointNeighbour);
                        }
                    }
                }
            }
        }

        return neighbours;
    }

    /// <summary>
    /// Returns at most four points, fewer at edges. For example, corner (0,0) yields only (1,0) and
    /// (0,1).
    /// </summary>
    public List<Point> GetNeighbours(Point point)
    {
        List<Point> neighbours = new List<Point>();

        var pointNeighbours = new List<Point>();
        pointNeighbours.Add(new Point(point.x + 1, point.y));
        pointNeighbours.Add(new Point(point.x - 1, point.y));
        pointNeighbours.Add(new Point(point.x, point.y + 1));
        pointNeighbours.Add(new Point(point.x, point.y - 1));

        foreach (Point pointNeighbour in pointNeighbours)
        {
            if (pointNeighbour.x >= 0 && pointNeighbour.x < gameGrid.GetLength(0))
            {
                if (pointNeighbour.y >= 0 && pointNeighbour.y < gameGrid.GetLength(1))
                {
                    if (neighbours.IndexOf(pointNeighbour) == -1)
                    {
                        neighbours.Add(pointNeighbour);
                    }
                }
            }
        }

        return neighbours;
    }
}
