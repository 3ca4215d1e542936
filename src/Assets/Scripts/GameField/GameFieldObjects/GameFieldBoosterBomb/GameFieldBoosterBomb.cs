using UnityEngine;
using DG.Tweening;

/// <summary>
/// Game field booster bomb.
/// </summary>
public class GameFieldBoosterBomb : GameFieldObjectMovingInDirectionBase {

  #region Init

  /// <summary>
  /// Init the game field booster bomb.
  /// </summary>
  public void InitGraphics(GameFieldObjectDirectionOfMoving DirectionOfTravel, eGameSkinType skinType) {
    gameFieldObjectSpriteRenderer.sprite = LoadArrowSprite(DirectionOfTravel, skinType);

    directionOfTravel = DirectionOfTravel;
  }

  /// <summary>
  /// Смена скина игрового объекта поля.
  /// </summary>
  /// <param name="skinType">Skin type.</param>
  /// <param name="transitionTime">Transition time.</param>
  public override void ChangeSkin(eGameSkinType skinType, float transitionTime) {
    gameFieldObjectSpriteRenderer.sprite = LoadArrowSprite(directionOfTravel, skinType);
  }

  #endregion


  #region Работа с игровым объектом поля

  /// <summary>
  /// Match the game field object.
  /// </summary>
  public override void MatchGameFieldObject() {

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

  #endregion


  /// <summary>
  /// Loads the arrow sprite.
  /// </summary>
  /// <returns>The arrow sprite.</returns>
  /// <param name="directionOfTravel">Direction of travel.</param>
  /// <param name="skinType">Skin type.</param>
  private Sprite LoadArrowSprite(GameFieldObjectDirectionOfMoving directionOfTravel, eGameSkinType skinType) {
    return Resources.Load<Sprite>("Textures/GameField/GameFieldObjects/GameFieldBoosterBomb/BoosterBomb_" +
    skinType.ToString() + "_" + directionOfTravel + "_Sprite");
  }
}
