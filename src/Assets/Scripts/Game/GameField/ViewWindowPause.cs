/*
 * Pause window with resume, home and retry buttons, each playing the click sound first. Resume
 * hands back to GameFieldUIManager.ClosePauseWindow, which hides this window and restores the
 * pause button. Home and retry load the main menu or reload the game field scene. Skin handling
 * matches the death window: the saved skin is applied in Awake, and changes are forwarded to
 * listed components while the info text is recoloured.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class ViewWindowPause : MonoBehaviour_ChangeSkin
{

    [SerializeField]
    private Button buttonPlay;
    [SerializeField]
    private Button buttonHome;

    [SerializeField]
    private Button buttonRetry;

    [SerializeField]
    private Text infoPauseText;

    [SerializeField]
    private List<MonoBehaviour_ChangeSkin> gameObjectChangeSkinList = new List<MonoBehaviour_ChangeSkin>();

    private void Awake()
    {
        // The stored skin from PlayerProfile is applied here with transition time -1, ahead of any
        // later ChangeSkin call.
        ChangeSkin(PlayerProfile.GameSkinType, -1f);
    }


    private void Start()
    {
        buttonPlay.onClick.AddListener(OnButtonPlay);
        buttonHome.onClick.AddListener(OnButtonHome);
        buttonRetry.onClick.AddListener(OnButtonRetry);

    }

    private void OnButtonPlay()
    {
        AudioController.PlaySound(eSoundClip.ButtonPush);
        GameFieldUIManager.Instance.ClosePauseWindow();
    }

    private void OnButtonHome()
    {
        AudioController.PlaySound(eSoundClip.ButtonPush);
        GameManager.Instance.LoadScene(eSceneName.MainMenu);
    }

    private void OnButtonRetry()
    {
        AudioController.PlaySound(eSoundClip.ButtonPush);
        GameManager.Instance.LoadScene(eSceneName.GameField);
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        gameObjectChangeSkinList.ForEach(item => item.ChangeSkin(skinType, transitionTime));

        Color textColor;
        switch (skinType)
        {
            case eGameSkinType.BlackSkin:
                ColorUtility.TryParseHtmlString("#DBDFDFFF", out textColor);
                break;
            case eGameSkinType.WhiteSkin:
                ColorUtility.TryParseHtmlString("#656565FF", out textColor);
                break;
            default:
                textColor = Color.white;
                break;
        }
        infoPauseText.color = textColor;
    }
}
