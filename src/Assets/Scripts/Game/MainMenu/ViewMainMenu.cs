/*
 * Main menu view: Play plays the push sound and asks GameManager to load the game field, and a
 * skin change is passed on to each listed skinnable child.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ViewMainMenu : MonoBehaviour_ChangeSkin
{
    public static ViewMainMenu Instance { get; private set; }

    [SerializeField]
    private Button buttonPlay;

    [SerializeField]
    private List<MonoBehaviour_ChangeSkin> gameObjectChangeSkinList = new List<MonoBehaviour_ChangeSkin>();

    private void Awake()
    {
        // Set in Awake so that other scripts can find the menu from their own Start.
        Instance = this;
        ChangeSkin(PlayerProfile.GameSkinType, -1f);
    }

    private void Start()
    {
        buttonPlay.onClick.AddListener(OnButtonPlay);
    }

    private void OnButtonPlay()
    {
        AudioController.PlaySound(eSoundClip.ButtonPush);
        GameManager.Instance.LoadScene(eSceneName.GameField);
    }

    // The skin toggle is usable again once the transition has passed.
    public void ChangeSkinMain(eGameSkinType skinType, float transitionTime)
    {
        ChangeSkin(skinType, transitionTime);
        // The empty tween is only a timer. After transitionTime seconds it applies the same skin
        // again with -1, the value Awake uses at start.
        DOVirtual.Float(0f, 1f, transitionTime, delegate (float value) { }).OnComplete(() => ChangeSkin(skinType, -1f));
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        gameObjectChangeSkinList.ForEach(item => item.ChangeSkin(skinType, transitionTime));
    }
}
