/*
 * Toggle button that switches between the black and white skins, and a skin listener that passes
 * skin changes on to its child controllers and moves a slider to show the current skin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinToggleController : MonoBehaviour_ChangeSkin
{
    [SerializeField]
    private Button toggleButton;

    [SerializeField]
    private Slider slider;

    [SerializeField]
    private List<MonoBehaviour_ChangeSkin> skinImageControllerList = new List<MonoBehaviour_ChangeSkin>();

    private void Start()
    {
        toggleButton.interactable = true;
        toggleButton.onClick.AddListener(OnToggleButton);
    }

    private void OnToggleButton()
    {
        AudioController.PlaySound(eSoundClip.ButtonPush);
        eGameSkinType gameSkinType = PlayerProfile.GameSkinType;
        // Any skin other than BlackSkin switches to BlackSkin.
        if (PlayerProfile.GameSkinType == eGameSkinType.BlackSkin)
        {
            gameSkinType = eGameSkinType.WhiteSkin;
        }
        else
        {
            gameSkinType = eGameSkinType.BlackSkin;
        }
        GameSkinManager.ChangeSkin(gameSkinType);
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        skinImageControllerList.ForEach(item => item.ChangeSkin(skinType, transitionTime));
        // The slider reads 1 for WhiteSkin and 0 for every other skin.
        float sliderValue = 0f;
        if (skinType == eGameSkinType.WhiteSkin)
        {
            sliderValue = 1f;
        }
        slider.value = sliderValue;
        // During a timed transition the button is disabled so it cannot be pressed again
        // mid-change; it becomes usable on the next call with a transition time of zero or less.
        if (transitionTime > 0)
        {
            toggleButton.interactable = false;
        }
        else
        {
            toggleButton.interactable = true;
        }
    }
}
