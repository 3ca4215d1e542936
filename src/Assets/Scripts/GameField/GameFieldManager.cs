/*
 * Bootstraps the game field scene as a singleton. Init sizes the camera and publishes each
 * serialized sub-manager into its static Instance. It then initializes them in a fixed order and
 * generates the field and block panel. The manager tracks play time across app pauses, swipe count
 * and best-score improvements. For non-tutorial levels it sends statistics at start and in
 * OnDestroy. A skin change is deferred: ChangeSkinMain sets a flag, then LateUpdate starts a
 * coroutine. The coroutine captures the frame at its end, fades that screenshot out and applies
 * the new skin underneath.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameFieldManager : MonoBehaviour_ChangeSkin
{
    [SerializeField]
    private RawImage screenshotImage;

    [SerializeField]
    private SpriteRenderer gameFieldBackground;

    [SerializeField]
    private SpriteRenderer gameFieldArea;
    public int LevelStep
    {
        get
        {
            return levelStep;
        }
    }
    /// <summary>
    /// Counts calls that found the score above the best. The first call sends immediately, and
    /// OnDestroy sends the final score again if the count exceeds 1.
    /// </summary>
    private int playerImprovedHighestScoreCount = 0;
    private int levelStep = 0;

    [SerializeField]
    private GameFieldGrid gameFieldGrid;

    [SerializeField]
    private GameFieldObjectManager gameFieldObjectManager;

    [SerializeField]
    private GameFieldObjectPanel gameFieldObjectPanel;

    [SerializeField]
    private GameFieldScorePanel gameFieldScorePanel;

    [SerializeField]
    private GameFieldUIManager gameFieldUIManager;

    [SerializeField]
    private GameFieldCameraController gameFieldCameraController;

    [SerializeField]
    private GameFieldTutorialManager gameFieldTutorialManager;

    private float startTime;
    /// <summary>
    /// Play time gathered before the last pause. For example, 30 s of play, a pause, then 10 s more
    /// gives 30 + 10 = 40 from GetGameDuration.
    /// </summary>
    private float additionalDuration;

    public float GetGameDuration
    {
        get
        {
            return Time.time - startTime + additionalDuration;
        }
    }

    private bool isTutorialLevel = false;
    public bool IsTutorialLevel
    {
        get
        {
            return isTutorialLevel;
        }
    }

    private static GameFieldManager instance;
    public static GameFieldManager Instance
    {
        get
        {
            return instance;
        }
        private set
        {
            instance = value;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            Init();
        }
        else if (instance != this)
        {
            Debug.LogError("[GameFieldManager:Awake]: There are several GameFieldManager!");
            // Destroy(this) removes only this component; its GameObject stays.
            Destroy(this);
        }
    }

    private void OnApplicationPause(bool isPaused)
    {
        if (isPaused)
        {
            additionalDuration += Time.time - startTime;
        }
        else
        {
            startTime = Time.time;
        }
    }

    public void Init()
    {
        // A level counts as tutorial while the tutorial has not been shown. Tutorial levels send
        // no start, swipe or score statistics.
        isTutorialLevel = !GameFieldTutorialManager.IsTutorialShowed();

        startTime = Time.time;
        additionalDuration = 0;

        gameFieldBackground.sprite = Resources.Load<Sprite>("Textures/GameFieldBackground_" + PlayerProfile.GameSkinType.ToString());

        PlayerProfile.UpdateData();

        gameFieldCameraController.Init();
        // The camera is fitted to the gameFieldArea sprite, not to the grid background.
        gameFieldCameraController.CalculateCameraSize(new Vector2(gameFieldArea.bounds.size.x, gameFieldArea.bounds.size.y));

        // Every Instance is assigned before any Init runs, so an Init that reaches another manager
        // through Instance finds it set, even if it is not initialized yet.
        GameFieldGrid.Instance = gameFieldGrid;
        GameFieldObjectManager.Instance = gameFieldObjectManager;
        GameFieldObjectPanel.Instance = gameFieldObjectPanel;
        GameFieldScorePanel.Instance = gameFieldScorePanel;
        GameFieldUIManager.Instance = gameFieldUIManager;
        GameFieldTutorialManager.Instance = gameFieldTutorialManager;

        GameFieldGrid.Instance.Init();
        GameFieldObjectManager.Instance.Init();
        GameFieldObjectPanel.Instance.Init();
        GameFieldScorePanel.Instance.Init();
        GameFieldUIManager.Instance.Init();
        GameFieldTutorialManager.Instance.Init();

        // Generation runs only after all sub-managers have finished Init.
        GameFieldObjectManager.Instance.GenerateGameField();
        GameFieldObjectPanel.Instance.GenerateGameFieldObjectsBlocks();

        if (!isTutorialLevel)
        {
            StatisticsEventsController.SendStartLevel();
        }
    }

    [SerializeField]
    private List<MonoBehaviour_ChangeSkin> gameObjectChangeSkinList = new List<MonoBehaviour_ChangeSkin>();

    private eGameSkinType newSkinType;

    private bool needRecordFrame = false;
    public void ChangeSkinMain(eGameSkinType skinType, float transitionTime)
    {
        // Only the last request before LateUpdate is applied, because newSkinType is overwritten.
        needRecordFrame = true;
        newSkinType = skinType;
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        gameObjectChangeSkinList.ForEach(item => item.ChangeSkin(skinType, transitionTime));
    }

    // инкремент количества свайпов за игру
    public void AddLevelStep()
    {
        levelStep++;
    }

    // отправка количества свайпов за игру
    private void SendLevelStep()
    {
        StatisticsEventsController.SendLevelStep(levelStep);
    }

    // отправка лучшего результата
    public void SendPlayerImprovedHighestScore()
    {
        if (PlayerProfile.PlayerScore > PlayerProfile.BestPlayerScore)
        {
            if (playerImprovedHighestScoreCount == 0)
            {
                StatisticsEventsController.SendPlayerImprovedHighestScore(PlayerProfile.PlayerScore);
            }
            playerImprovedHighestScoreCount++;
        }
    }

    // отправка конца туториала
    public void SendTutorialDone()
    {
        StatisticsEventsController.SendTutorialDone();
    }

    private void OnDestroy()
    {
        if (!isTutorialLevel)
        {
            SendLevelStep();
            // Sends only when the best score was beaten more than once, so the final score follows
            // the first report.
            if (playerImprovedHighestScoreCount > 1)
            {
                StatisticsEventsController.SendPlayerImprovedHighestScore(PlayerProfile.PlayerScore);
            }
        }
    }

    private void LateUpdate()
    {
        if (needRecordFrame)
        {
            needRecordFrame = false;
            StartCoroutine(RecordFrameCoroutine());
        }
    }

    private IEnumerator RecordFrameCoroutine()
    {
        // Waits for the end of the frame so the capture shows the finished frame, still in the old
        // skin.
        yield return new WaitForEndOfFrame();

        if (screenshotImage.texture != null)
        {
            // Destroys the previous screenshot texture before replacing it.
            Destroy(screenshotImage.texture);
        }
        screenshotImage.texture = ScreenCapture.CaptureScreenshotAsTexture();
        screenshotImage.color = Color.white;
        // The screenshot is shown opaque and faded to transparent over the transition time, while
        // the skin applied below with -1 changes at once underneath it.
        screenshotImage.DOColor(new Color(1f, 1f, 1f, 0), GameSkinManager.changeSkinTransitionTime);

        ChangeSkin(newSkinType, -1);
    }
}
