/// <summary>
/// Block shapes; the console screen prints this value for each panel block.
/// </summary>
public enum GameFieldObjectsBlockType
{
    halfSquareBlockHorizontal,
    halfSquareBlockVertical,
    singleBlock
}
