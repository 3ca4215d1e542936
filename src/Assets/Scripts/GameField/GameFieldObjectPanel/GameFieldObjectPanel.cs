using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Game field object panel.
/// </summary>
public class GameFieldObjectPanel : MonoBehaviour_ChangeSkin {

  public static GameFieldObjectPanel Instance { get; set; }

  /// <summary>
  /// The panel sprite.
  /// </summary>
  [SerializeField]
  private SpriteRenderer panelSprite;

  /// <summary>
  /// The game field objects blocks container.
  /// </summary>
  [SerializeField]
  private Transform gameFieldObjectsBlocksContainer;

  /// <summary>
  /// The button reload.
  /// </summary>
  [SerializeField]
  private GameFieldObjectPanelButtonReloadScript buttonReload;

  #region Параметры

  /// <summary>
  /// The game field objects blocks on panel.
  /// </summary>
  private int gameFieldObjectsBlocksOnPanel = 4;

  #endregion


  #region Системные

  /// <summary>
  /// The game field objects half square block prefab.
  /// </summary>
  private GameObject gameFieldObjectsHalfSquareBlockPrefab;

  /// <summary>
  /// The game field objects single block prefab.
  /// </summary>
  private GameObject gameFieldObjectsSingleBlockPrefab;

  /// <summary>
  /// The game field objects blocks list.
  /// </summary>
  private List<GameFieldObjectsBlockBase> gameFieldObjectsBlocksList = new List<GameFieldObjectsBlockBase>();

  /// <summary>
  /// The game field objects blocks container Ox offset.
  /// </summary>
  private float gameFieldObjectsBlocksContainerOxOffset;

  #endregion

  /// <summary>
  /// Инициализация игрового объекта поля.
  /// </summary>
  public void Init() {

    // The tutorial shows one slot instead of four. This must run before
    // GenerateGameFieldObjectsBlocks, because that method reads the count to size the list.
    if (GameFieldManager.Instance.IsTutorialLevel) {
      gameFieldObjectsBlocksOnPanel = 1;
    }

    // Загружаем префабы блоков игровых объектов поля.
    gameFieldObjectsHalfSquareBlockPrefab = Resources.Load<GameObject>("GameField/GameFieldObjectsBlocks/GameFieldObjectsHalfSquareBlock");
    // Resources.Load returns null for a path that does not exist, and Instantiate would then fail
    // when a block is created.
    gameFieldObjectsSingleBlockPrefab = Resources.Load<GameObject>("GameField/GameFieldObjectsBlocks/GameFieldObjectsSingleBlock");

    // Вычисляем позицию для панели игровых объектов поля.
    CalculatePanelPosition();

    // The reload button gets 3 uses, plus 1 more that can be earned through a rewarded ad.
    buttonReload.Init(3, 1, OnReloadButtonClick);
  }

  /// <summary>
  /// Calculates the panel position.
  /// </summary>
  private void CalculatePanelPosition() {

    // Вычисляем позицию для панели игровых объектов поля.
    float min = -GameFieldGrid.Instance.GetGameFieldSize().y / 2;
    // min is the bottom edge of the field and max is the bottom edge of the camera view, so the
    // panel is centred in the strip between them. Example: field height 10 gives min -5;
    // orthographic size 8 at camera y 0 gives max -8; the panel y is -6.5.
    float max = -GameFieldCameraController.GameCamera.orthographicSize + GameFieldCameraController.GameCamera.gameObject.transform.position.y;

    gameObject.transform.position = new Vector3(
      gameObject.transform.position.x,
      (min + max) / 2,
      gameObject.transform.position.z
    );

    // The offset is the full visible width in world units. Example: size 8 on a 1080x1920 screen
    // gives 16 * 0.5625 = 9. Sliding the container by this much moves the blocks out of view.
    gameFieldObjectsBlocksContainerOxOffset = GameFieldCameraController.GameCamera.orthographicSize * 2 *
      ((Screen.width * 1f) / Screen.height);

  }

  /// <summary>
  /// Генерируем блоки игровых объектов поля.
  /// </summary>
  public void GenerateGameFieldObjectsBlocks() {

    // Заполняем список пустыми значениями.
    for (int i = 0; i < gameFieldObjectsBlocksOnPanel; i++) {
      // All slots are added before any block is placed. The index assignment and the slot spacing
      // both depend on the final Count.
      gameFieldObjectsBlocksList.Add(null);
    }

    // Создаём блоки игровых объектов поля.
    for (int i = 0; i < gameFieldObjectsBlocksOnPanel; i++) {

      GameFieldObjectsBlockBase go = null;
      if (GameFieldManager.Instance.IsTutorialLevel) {
        go = CreateTutorialGameFieldObjectsBlock();
      }
      else {
        go = CreateGameFieldObjectsBlock();
      }

      // Each new block is stored in its slot and then placed at that slot's centre.
      SetGameFieldObjectsBlockAtPosition(go, i);
    }
  }

  /// <summary>
  /// Смена скина.
  /// </summary>
  /// <param name="skinType">Skin type.</param>
  /// <param name="transitionTime">Transition time.</param>
  public override void ChangeSkin(eGameSkinType skinType, float transitionTime) {
    buttonReload.ChangeSkin(skinType);

    // This reaches every active block in the scene, not only the ones held in the list.
    FindObjectsOfType<GameFieldObjectsBlockBase>().ForEach((item) => {
      item.ChangeSkin(skinType, transitionTime);
    });

  }

  #region Utility

  /// <summary>
  /// Raises the reload button click event.
  /// </summary>
  private void OnReloadButtonClick() {

    // The panel is locked for the whole 1 s round trip so that no block can be dragged and no
    // second reload can start. It is unlocked only when the slide-in finishes.
    LockGameFieldObjectPanel();

    AudioController.PlaySound(eSoundClip.ChangeBlock);

    gameFieldObjectsBlocksContainer.DOLocalMoveX(gameFieldObjectsBlocksContainerOxOffset, 0.5f).OnComplete(
      () => {

        for (int i = 0; i < gameFieldObjectsBlocksList.Count; i++) {
          if (gameFieldObjectsBlocksList[i] != null) {
            // Destroy takes effect at the end of the frame. Setting the slot to null here is what
            // makes RefillGameFieldObjectsBlock create a replacement for every slot.
            Destroy(gameFieldObjectsBlocksList[i].gameObject);
            gameFieldObjectsBlocksList[i] = null;
          }
        }

        RefillGameFieldObjectsBlock();

        // The container jumps to the opposite side, so the new blocks slide in from the left while
        // the old ones left to the right.
        gameFieldObjectsBlocksContainer.localPosition = new Vector3(-gameFieldObjectsBlocksContainerOxOffset,
          gameFieldObjectsBlocksContainer.localPosition.y, gameFieldObjectsBlocksContainer.localPosition.z);

        gameFieldObjectsBlocksContainer.DOLocalMoveX(0, 0.5f).OnComplete(() => {
          UnlockGameFieldObjectPanel();
        });
      }
    );
  }

  /// <summary>
  /// Refills the game field objects block.
  /// </summary>
  private void RefillGameFieldObjectsBlock() {
    for (int i = 0; i < gameFieldObjectsBlocksList.Count; i++) {

      // Only empty slots are refilled. Blocks already present keep their slot and position.
      if (gameFieldObjectsBlocksList[i] == null) {

        GameFieldObjectsBlockBase go = null;
        if (GameFieldManager.Instance.IsTutorialLevel) {
          go = CreateTutorialGameFieldObjectsBlock();
        }
        else {
          go = CreateGameFieldObjectsBlock();
        }

        SetGameFieldObjectsBlockAtPosition(go, i);
      }
    }

  }

  /// <summary>
  /// Обработать создание блока игровых объектов поля.
  /// </summary>
  private GameFieldObjectsBlockBase CreateGameFieldObjectsBlock() {
    GameFieldObjectsBlockBase gameFieldObjectsBlock = null;

    // Random.Range with floats includes both ends, so about 95% of blocks are half-square and
    // about 5% are single.
    if (Random.Range(0f, 100f) <= 95f) {
      GameObject halfSquareBlock = Object.Instantiate(gameFieldObjectsHalfSquareBlockPrefab);
      halfSquareBlock.transform.SetParent(gameFieldObjectsBlocksContainer);
      gameFieldObjectsBlock = halfSquareBlock.GetComponent<GameFieldObjectsBlockBase>();

      int rnd = 1;
      // A half-square block gets 1 or 2 with equal chance. A single block always gets 0.
      if (Random.Range(0f, 100f) < 50f) {
        rnd = 1;
      }
      else {
        rnd = 2;
      }

      gameFieldObjectsBlock.Init(rnd);
    }
    else {
      GameObject singleBlock = Object.Instantiate(gameFieldObjectsSingleBlockPrefab);
      singleBlock.transform.SetParent(gameFieldObjectsBlocksContainer);
      gameFieldObjectsBlock = singleBlock.GetComponent<GameFieldObjectsBlockBase>();
      gameFieldObjectsBlock.Init(0);
    }

    return gameFieldObjectsBlock;
  }

  /// <summary>
  /// Creates the tutorial game field objects block.
  /// </summary>
  /// <returns>The tutorial game field objects block.</returns>
  private GameFieldObjectsBlockBase CreateTutorialGameFieldObjectsBlock() {

    GameObject halfSquareBlock = Object.Instantiate(gameFieldObjectsHalfSquareBlockPrefab);
    halfSquareBlock.transform.SetParent(gameFieldObjectsBlocksContainer);
    GameFieldObjectsBlockBase gameFieldObjectsBlock = halfSquareBlock.GetComponent<GameFieldObjectsBlockBase>();

    // The tutorial block's contents and its allowed drop position come from the tutorial manager
    // and are set before Init.
    gameFieldObjectsBlock.SetGameFieldObjectsInBlock(GameFieldTutorialManager.Instance.GetTutorialGameFieldObjectsBlock());

    gameFieldObjectsBlock.SetAvailablePositionForDrop(GameFieldTutorialManager.Instance.GetTutorialGameFieldObjectsBlockDropPosition());
    gameFieldObjectsBlock.Init(0);

    return gameFieldObjectsBlock;
  }

  /// <summary>
  /// Задает блок игровых объектов поля в позиции.
  /// </summary>
  /// <param name="gameFieldObjectsBlock">Game field objects block.</param>
  /// <param name="index">Index.</param>
  private void SetGameFieldObjectsBlockAtPosition(GameFieldObjectsBlockBase gameFieldObjectsBlock, int index) {
    // Вносим его в список.
    gameFieldObjectsBlocksList[index] = gameFieldObjectsBlock;

    // И позиционируем в интерфейсе.
    gameFieldObjectsBlock.gameObject.transform.localPosition = new Vector3(
      -panelSprite.bounds.size.x / 2 + ((panelSprite.bounds.size.x / gameFieldObjectsBlocksList.Count) / 2f) + ((panelSprite.bounds.size.x / gameFieldObjectsBlocksList.Count) * index),
      0,
      -1
    );
  }

  /// <summary>
  /// Returns the start position of the game field objects block in the inteface.
  /// </summary>
  /// <returns>The game field objects block start position.</returns>
  /// <param name="index">Index.</param>
  public Vector3 GetGameFieldObjectsBlockStartPosition(int index) {
    // The world position is the panel position plus the same local offset that
    // SetGameFieldObjectsBlockAtPosition uses. Keep the two formulas identical. With Count 0 the
    // slot width divides by zero and the result is infinite.
    Vector3 v = Vector3.zero;

    v += gameObject.transform.position;
    v += new Vector3(
      -panelSprite.bounds.size.x / 2 + ((panelSprite.bounds.size.x / gameFieldObjectsBlocksList.Count) / 2f) + ((panelSprite.bounds.size.x / gameFieldObjectsBlocksList.Count) * index),
      0,
      -1
    );

    return v;
  }

  /// <summary>
  /// Возвращяет тип перетаскиваемых блоков.
  /// </summary>
  public List<GameFieldObjectsBlockType> GetGameFieldObjectsBlockTypes() {

    List<GameFieldObjectsBlockType> gameFieldObjectsBlockTypes = new List<GameFieldObjectsBlockType>();

    foreach (GameFieldObjectsBlockBase item in gameFieldObjectsBlocksList) {
      // Every slot is expected to hold a block, since a null slot throws here. Each type is listed
      // once, in order of first appearance.
      if (!gameFieldObjectsBlockTypes.Contains(item.GameFieldObjectsBlockType)) {
        gameFieldObjectsBlockTypes.Add(item.GameFieldObjectsBlockType);
      }
    }

    return gameFieldObjectsBlockTypes;
  }

  /// <summary>
  /// Игровой объект поля возвращен в панель.
  /// </summary>
  /// <param name="gameFieldObjectsBlock">Game field objects block.</param>
  public void ReturnGameFieldObjectsBlock(GameFieldObjectsBlockBase gameFieldObjectsBlock) {

    // Если данный объект был добавлен в список блоков.
    int index = gameFieldObjectsBlocksList.IndexOf(gameFieldObjectsBlock);
    // A block that is not in the list is ignored. A listed block snaps back to the centre of its
    // slot.
    if (index != -1) {
      SetGameFieldObjectsBlockAtPosition(gameFieldObjectsBlock, index);
    }
  }

  /// <summary>
  /// Игровой объект поля удален из панели.
  /// </summary>
  /// <param name="gameFieldObjectsBlock">Game field object block.</param>
  public void RemoveGameFieldObjectsBlock(GameFieldObjectsBlockBase gameFieldObjectsBlock) {

    // Убираем из списка.
    int index = gameFieldObjectsBlocksList.IndexOf(gameFieldObjectsBlock);
    if (index != -1) {
      // The freed slot is filled straight away by the refill below, so the list has no null slots
      // once this method returns.
      gameFieldObjectsBlocksList[index] = null;
    }

    // Пробуем пополнить список новым блоком.
    RefillGameFieldObjectsBlock();
  }

  /// <summary>
  /// Блокирование других блоков игровых объектов поля
  /// </summary>
  /// <param name="gameFieldObjectsBlock">Game field objects block.</param>
  public void LockAnotherGameFieldObjectsBlocks(GameFieldObjectsBlockBase gameFieldObjectsBlock) {

    buttonReload.LockButtonReload();

    foreach (GameFieldObjectsBlockBase item in gameFieldObjectsBlocksList) {
      // The given block stays interactive while every other block and the reload button are
      // locked.
      if (gameFieldObjectsBlock != item) {
        item.LockGameFieldObjectsBlock();
      }
    }
  }

  /// <summary>
  /// Разблокирование других блоков игровых объектов поля.
  /// </summary>
  public void UnlockAnotherGameFieldObjectsBlocks(GameFieldObjectsBlockBase gameFieldObjectsBlock) {

    buttonReload.UnlockButtonReload();

    foreach (GameFieldObjectsBlockBase item in gameFieldObjectsBlocksList) {
      if (gameFieldObjectsBlock != item) {
        item.UnlockGameFieldObjectsBlock();
      }
    }
  }

  /// <summary>
  /// Locks the game field object panel.
  /// </summary>
  public void LockGameFieldObjectPanel() {

    buttonReload.LockButtonReload();

    foreach (GameFieldObjectsBlockBase item in gameFieldObjectsBlocksList) {
      item.LockGameFieldObjectsBlock();
    }
  }

  /// <summary>
  /// Unlocks the game field object panel.
  /// </summary>
  public void UnlockGameFieldObjectPanel() {

    buttonReload.UnlockButtonReload();

    foreach (GameFieldObjectsBlockBase item in gameFieldObjectsBlocksList) {
      item.UnlockGameFieldObjectsBlock();
    }
  }

  #endregion


}
