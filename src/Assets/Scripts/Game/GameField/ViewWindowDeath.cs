/*
 * Game-over window with home and retry buttons; each plays the click sound, then loads the main
 * menu or reloads the game field scene. It applies the player's saved skin in Awake. On each skin
 * change it forwards the change to its listed components and recolours the info text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class ViewWindowDeath : MonoBehaviour_ChangeSkin
{
    [SerializeField]
    private Button buttonHome;
    [SerializeField]
    private Button buttonRetry;
    [SerializeField]
    private Text infoDeathText;

    [SerializeField]
    private List<MonoBehaviour_ChangeSkin> gameObjectChangeSkinList = new List<MonoBehaviour_ChangeSkin>();

    private void Awake()
    {
        ChangeSkin(PlayerProfile.GameSkinType, -1f);
    }

    private void Start()
    {
        buttonHome.onClick.AddListener(OnButtonHome);
        buttonRetry.onClick.AddListener(OnButtonRetry);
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
        // Each known skin has its own fixed text colour written as RRGGBBAA; any other skin type
        // falls back to white.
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
        infoDeathText.color = textColor;
    }
}
