/*
 * Drives the game field's overlay UI: a pause button plus pause, death and tutorial-complete
 * windows, reached through a static Instance. Each Open method hides the pause button and shows
 * one window, and only ClosePauseWindow brings the button back. Init hides the pause button on
 * tutorial levels. ChangeSkin passes a skin change on to every component in the serialized list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameFieldUIManager : MonoBehaviour_ChangeSkin
{
    [SerializeField]
    private Button buttonPause;
    [SerializeField]
    private Transform canvasGameFieldTransform;
    [SerializeField]
    private ViewWindowDeath viewWindowDeath;
    [SerializeField]
    private ViewWindowPause viewWindowPause;
    [SerializeField]
    private ViewTutorialComplete viewTutorialComplete;

    private static GameFieldUIManager instance;

    [SerializeField]
    private List<MonoBehaviour_ChangeSkin> gameObjectChangeSkinList = new List<MonoBehaviour_ChangeSkin>();

    public Transform CanvasGameFieldTransform => canvasGameFieldTransform;

    public static GameFieldUIManager Instance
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

    /// <summary>
    /// Reads GameFieldManager.Instance, so that manager must already know whether the level is a
    /// tutorial when this runs.
    /// </summary>
    public void Init()
    {
        if (GameFieldManager.Instance.IsTutorialLevel)
        {
            buttonPause.gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        buttonPause.onClick.AddListener(OnButtonPause);
    }

    private void OnButtonPause()
    {
        AudioController.PlaySound(eSoundClip.ButtonPush);
        OpenPauseWindow();
    }

    public void OpenPauseWindow()
    {
        // Hiding the button while the window is up keeps it from being pressed again.
        buttonPause.gameObject.SetActive(false);
        viewWindowPause.gameObject.SetActive(true);
    }

    public void ClosePauseWindow()
    {
        buttonPause.gameObject.SetActive(true);
        viewWindowPause.gameObject.SetActive(false);
    }

    public void OpenDeathWindow()
    {
        buttonPause.gameObject.SetActive(false);
        viewWindowDeath.gameObject.SetActive(true);
    }

    public void OpenTutorialCompleteWindow()
    {
        buttonPause.gameObject.SetActive(false);
        viewTutorialComplete.gameObject.SetActive(true);

    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        gameObjectChangeSkinList.ForEach(item => item.ChangeSkin(skinType, transitionTime));
    }
}
