/// <summary>
/// A chip's direction of travel; None, at 0, means it stands still.
/// </summary>
public enum GameFieldObjectDirectionOfMoving
{
    None,
    Up,
    Right,
    Down,
    Left
}
