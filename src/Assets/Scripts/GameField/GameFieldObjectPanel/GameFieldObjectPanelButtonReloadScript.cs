using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Game field object panel button reload script.
/// </summary>
public class GameFieldObjectPanelButtonReloadScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

  /// <summary>
  /// The game object panel button reload sprite renderer.
  /// </summary>
  [SerializeField]
  private SpriteRenderer spriteRenderer;

  /// <summary>
  /// The box collider.
  /// </summary>
  [SerializeField]
  private BoxCollider boxCollider;

  /// <summary>
  /// The number of uses text.
  /// </summary>
  [SerializeField]
  private Text numberOfUsesText;

  #region Системные

  /// <summary>
  /// The last view ads level step.
  /// </summary>
  private int lastViewAdsLevelStep = -1;

  /// <summary>
  /// The numbeer of uses for ads.
  /// </summary>
  private int numberOfUsesForAds;

  /// <summary>
  /// The numbeer of uses.
  /// </summary>
  private int numberOfUses;

  /// <summary>
  /// The on button click.
  /// </summary>
  private System.Action onButtonClick;

  [SerializeField]
  private SpriteRenderer adsImage;
  #endregion


  /// <summary>
  /// Init the specified numberOfUses and numberOfUsesForAds and onButtonClick.
  /// </summary>
  /// <param name="NumberOfUses">Number of uses.</param>
  /// <param name="NumberOfUsesForAds">Number of uses for ads.</param>
  /// <param name="OnButtonClick">On button click.</param>
  public void Init(int NumberOfUses, int NumberOfUsesForAds, System.Action OnButtonClick) {

    // The tutorial hides the button, but the counters and callback below are still set up.
    if (GameFieldManager.Instance.IsTutorialLevel) {
      gameObject.SetActive(false);
    }

    adsImage.gameObject.SetActive(false);

    numberOfUses = NumberOfUses;
    numberOfUsesForAds = NumberOfUsesForAds;
    numberOfUsesText.text = numberOfUses.ToString();
    onButtonClick = OnButtonClick;

    ChangeSkin(PlayerProfile.GameSkinType);

  }

  /// <summary>
  /// Change skin.
  /// </summary>
  /// <param name="skinType">Skin type.</param>
  /// <param name="transitionTime">Transition time.</param>
  public void ChangeSkin(eGameSkinType skinType, float transitionTime = -1f) {
    // A missing skin texture makes Resources.Load return null, which leaves the icon without a
    // sprite.
    adsImage.sprite = Resources.Load<Sprite>("Textures/ADS_Icon_" + skinType.ToString());
  }

  /// <summary>
  /// Locks the button reload.
  /// </summary>
  public void LockButtonReload() {
    // Pointer events for this button depend on the collider, so disabling it blocks presses.
    boxCollider.enabled = false;
  }

  /// <summary>
  /// Unlocks the button reload.
  /// </summary>
  public void UnlockButtonReload() {
    boxCollider.enabled = true;
  }

  /// <summary>
  /// Raises the pointer down event.
  /// </summary>
  /// <param name="eventData">Event data.</param>
  public void OnPointerDown(PointerEventData eventData) {
    // With Init(3, 1) there are three reloads. After that the button dims and shows the ad icon,
    // one watched ad grants one more use, and then it shows "0" with no further ad.
    if (numberOfUses > 0) {

      numberOfUses--;
      ShowButtonReloadAnimation();

      if (numberOfUses <= 0) {

        spriteRenderer.color = new Color(1f, 1f, 1f, 0.5f);

        if (numberOfUsesForAds > 0) {
          numberOfUsesText.text = string.Empty;
          adsImage.gameObject.SetActive(true);
        }
        else {
          numberOfUsesText.text = "0";
          adsImage.gameObject.SetActive(false);
        }
      }

    }
    else if (numberOfUses == 0 && numberOfUsesForAds > 0) {

      // A finished ad only grants a use. The reload itself needs another press.
      AdsManager.ShowRewardedAd(
          () => {
            lastViewAdsLevelStep = GameFieldManager.Instance.LevelStep;

            numberOfUsesForAds--;
            numberOfUses++;

            spriteRenderer.color = Color.white;
            numberOfUsesText.text = numberOfUses.ToString();

            adsImage.gameObject.SetActive(false);
          }
      );

    }
  }

  /// <summary>
  /// Shows the button reload animation.
  /// </summary>
  private void ShowButtonReloadAnimation() {

    // FastBeyond360 makes -360 a full spin. Otherwise it would be no rotation at all, since the
    // start and end angles coincide.
    spriteRenderer.gameObject.transform.DOLocalRotate(new Vector3(0f, 0f, -360), 0.7f,
      RotateMode.FastBeyond360);
    numberOfUsesText.text = numberOfUses.ToString();

    if (onButtonClick != null) {
      onButtonClick();
    }
  }

  /// <summary>
  /// Raises the pointer up event.
  /// </summary>
  /// <param name="eventData">Event data.</param>
  public void OnPointerUp(PointerEventData eventData) {
  }

}
