using UnityEngine;

/// <summary>
/// Game field object base.
/// </summary>
public abstract class GameFieldObjectBase : MonoBehaviour_ChangeSkin, IGameFieldObjectUpdateCall {

  /// <summary>
  /// Indicates the position, whether it is a grid cell.
  /// </summary>
  protected Point cellPosition;

  /// <summary>
  /// The is available.
  /// </summary>
  protected bool isAvailable = true;

  /// <summary>
  /// Определяет доступен ли данный игровой объект для взаимодействия.
  /// </summary>
  /// <returns><c>true</c> if this instance is available; otherwise, <c>false</c>.</returns>
  public virtual bool IsAvailable() {
    return isAvailable;
  }

  /// <summary>
  /// Sets the size of the cell.
  /// </summary>
  /// <param name="size">Size.</param>
  public abstract void SetCellSize(Vector2 size);

  /// <summary>
  /// Returns the position of the cell that occupies the object.
  /// </summary>
  /// <returns>The position.</returns>
  public virtual Point GetPosition() {
    return cellPosition;
  }

  /// <summary>
  /// Enables the final position pointer mode.
  /// </summary>
  public virtual void EnableFinalPositionPointerMode() {
  }

  /// <summary>
  /// Update.
  /// </summary>
  public abstract void UpdateCall();

  /// <summary>
  /// Enables/DisableGameFieldObject game field object.
  /// </summary>
  /// <param name="value">If set to <c>true</c> value.</param>
  public abstract void EnableDisableGameFieldObject(bool value);

  /// <summary>
  /// Match the game field object.
  /// </summary>
  public virtual void MatchGameFieldObject() {
  }

  /// <summary>
  /// Взорвать игровой объект поля.
  /// </summary>
  public virtual void BlowUpGameFieldObject() {
  }

  /// <summary>
  /// Показывать анимацию рождения от блока в панеле.
  /// </summary>
  public virtual void ShowSpawnAnimation(System.Action callBack) {
  }

  /// <summary>
  /// Фиксирует игровой объект поля от неправильного сдвига при закрии вариант стрелки.
  /// </summary>
  public virtual void FixateGameFieldObject() {
  }
}
