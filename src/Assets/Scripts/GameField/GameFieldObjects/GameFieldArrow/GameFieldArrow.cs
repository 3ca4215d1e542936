using UnityEngine;
using DG.Tweening;

/// <summary>
/// Game field arrow.
/// </summary>
public class GameFieldArrow : GameFieldObjectMovingInDirectionBase {

  /// <summary>
  /// The game field arrow sprite.
  /// </summary>
  [SerializeField]
  protected SpriteRenderer gameFieldArrowSpriteRenderer;

  /// <summary>
  /// The color of the arrow.
  /// </summary>
  public ArrowColor arrowColor;

  /// <summary>
  /// The disable on next update.
  /// </summary>
  private bool disableOnNextUpdate;

  #region Init

  /// <summary>
  /// Инициализация графической части.
  /// </summary>
  /// <param name="DirectionOfTravel">Direction of travel.</param>
  /// <param name="ArrowColor">Arrow color.</param>
  /// <param name="skinType">Skin type.</param>
  public void InitGraphics(GameFieldObjectDirectionOfMoving DirectionOfTravel, ArrowColor ArrowColor, eGameSkinType skinType) {
    // ChangeSkin reloads from the stored colour and direction, so InitGraphics has to run before
    // any skin change.
    LoadGameFieldArrowSprite(ArrowColor, DirectionOfTravel, skinType);

    directionOfTravel = DirectionOfTravel;
    arrowColor = ArrowColor;
  }

  /// <summary>
  /// Change skin.
  /// </summary>
  /// <param name="skinType">Skin type.</param>
  /// <param name="transitionTime">Transition time.</param>
  public override void ChangeSkin(eGameSkinType skinType, float transitionTime) {
    LoadGameFieldArrowSprite(arrowColor, directionOfTravel, skinType);
  }

  #endregion


  #region Анимации

  /// <summary>
  /// Показывать анимацию рождения от блока в панеле.
  /// </summary>
  public override void ShowSpawnAnimation(System.Action callBack) {

    // The arrow grows from zero to 1.4 in 0.2 s, settles to 1 in 0.1 s, and only then calls
    // callBack, which may be null.
    gameFieldObjectSpriteRenderer.gameObject.transform.localScale = Vector3.zero;
    gameFieldObjectSpriteRenderer.gameObject.transform.DOScale(1.4f, 0.2f).OnComplete(
      () => {
        gameFieldObjectSpriteRenderer.gameObject.transform.DOScale(1f, 0.1f).OnComplete(
          () => {

            if (callBack != null) {
              callBack();
            }
          }
        );
      }
    );
  }

  /// <summary>
  /// Фиксирует игровой объект поля от неправильного сдвига при закрии вариант стрелки.
  /// </summary>
  public override void FixateGameFieldObject() {

    // This pairs with EndingActivityOfGameFieldObject, which is called only after the 0.6 s shrink
    // finishes.
    GameFieldObjectManager.Instance.StartActivityOfGameFieldObject(this);

    directionOfTravel = GameFieldObjectDirectionOfMoving.None;

    gameFieldArrowSpriteRenderer.gameObject.transform.DOScale(1.2f, 0.2f).OnComplete(
      () => {
        gameFieldArrowSpriteRenderer.gameObject.transform.DOScale(0f, 0.4f).OnComplete(
          () => {
            gameFieldArrowSpriteRenderer.sprite = null;
            // Scale zero keeps the arrow hidden even though a later ChangeSkin assigns its sprite
            // again.
            gameFieldArrowSpriteRenderer.gameObject.transform.localScale = Vector3.zero;

            GameFieldObjectManager.Instance.EndingActivityOfGameFieldObject(this, true);
          }
        );
      }
    );
  }
  #endregion

  /// <summary>
  /// Match the game field object.
  /// </summary>
  public override void MatchGameFieldObject() {

    // A rainbow arrow stays available until the manager's next OnUpdate, while other colours
    // become unavailable at once.
    if (arrowColor == ArrowColor.Rainbow) {
      GameFieldObjectManager.Instance.OnUpdate += DisableOnNextUpdate;
    }
    else {
      isAvailable = false;
    }

    GameFieldObjectManager.Instance.StartActivityOfGameFieldObject(this);

    gameFieldObjectSpriteRenderer.gameObject.transform.DOScale(1.3f, 0.2f).OnComplete(
      () => {
        gameFieldObjectSpriteRenderer.gameObject.transform.DOScale(0f, 0.4f).OnComplete(
          () => {

            DestroyGameFieldObject();

          }
        );
      }
    );
  }

  /// <summary>
  /// Взорвать игровой объект поля.
  /// </summary>
  public override void BlowUpGameFieldObject() {
    isAvailable = false;

    GameFieldObjectManager.Instance.StartActivityOfGameFieldObject(this);

    gameFieldObjectSpriteRenderer.gameObject.transform.DOScale(1.3f, 0.2f).OnComplete(
      () => {
        gameFieldObjectSpriteRenderer.gameObject.transform.DOScale(0f, 0.4f).OnComplete(
          () => {

            DestroyGameFieldObject();

          }
        );
      }
    );
  }

  /// <summary>
  /// Загружает спрайт стрелки.
  /// </summary>
  /// <param name="arrowColor">Arrow color.</param>
  /// <param name="directionOfTravel">Direction of travel.</param>
  /// <param name="skinType">Skin type.</param>
  private void LoadGameFieldArrowSprite(ArrowColor arrowColor, GameFieldObjectDirectionOfMoving directionOfTravel, eGameSkinType skinType) {
    // A rainbow arrow uses one sprite with the direction in its name. Other colours use an "Empty"
    // base plus a separate arrow sprite that is rotated. The rainbow case leaves
    // gameFieldArrowSpriteRenderer untouched.
    switch (arrowColor) {
    // Если это пустая стрелка.
    case ArrowColor.Rainbow:
      gameFieldObjectSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/GameField/GameFieldObjects/GameFieldArrow/" +
      arrowColor + "_" + skinType.ToString() + "_" + directionOfTravel.ToString() + "_Sprite");
      break;
    // Иначе варианты стрелок.
    default:
      gameFieldObjectSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/GameField/GameFieldObjects/GameFieldArrow/" +
      arrowColor + "_" + skinType.ToString() + "_" + "Empty" + "_Sprite");
      gameFieldArrowSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/GameField/GameFieldObjects/GameFieldArrow/" +
      skinType.ToString() + "_" + "Arrow_Sprite");
      // Rotation is (direction value - 1) * -90 degrees. Values 1, 2, 3 and 4 give 0, -90, -180
      // and -270, a clockwise quarter turn per step.
      gameFieldArrowSpriteRenderer.gameObject.transform.localRotation = Quaternion.Euler(0, 0, ((int)directionOfTravel - 1) * (-90));
      break;
    }
  }

  /// <summary>
  /// Disables the on next update.
  /// </summary>
  private void DisableOnNextUpdate() {
    isAvailable = false;
    // The handler unsubscribes itself, so it runs exactly once per match.
    GameFieldObjectManager.Instance.OnUpdate -= DisableOnNextUpdate;
  }

  #region Работа с игровым объектом поля

  /// <summary>
  /// Enables/DisableGameFieldObject game field object.
  /// </summary>
  /// <param name="value">If set to <c>true</c> value.</param>
  public override void EnableDisableGameFieldObject(bool value) {
    base.EnableDisableGameFieldObject(value);

    if (value) {
      gameFieldArrowSpriteRenderer.color = Color.white;
    }
    else {
      // Half alpha marks a disabled arrow. 0.8 marks final-position pointer mode.
      gameFieldArrowSpriteRenderer.color = new Color(1f, 1f, 1f, 0.5f);
    }
  }

  /// <summary>
  /// Enables the final position pointer mode.
  /// </summary>
  public override void EnableFinalPositionPointerMode() {
    base.EnableFinalPositionPointerMode();

    // This is set after the base call so that the arrow layer ends at 0.8 alpha.
    gameFieldArrowSpriteRenderer.color = new Color(1f, 1f, 1f, 0.8f);
  }

  #endregion
}
