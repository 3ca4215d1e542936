/*
 * Swaps the sprite on a UI image, a sprite renderer or both for the one matching the skin. The
 * sprite is loaded from Resources at pathSkinImage followed by the skin's enum name.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinImageController : MonoBehaviour_ChangeSkin
{
    [SerializeField]
    private Image blackSkinImage;

    [SerializeField]
    private Image whiteSkinImage;

    [SerializeField]
    private SpriteRenderer blackSkinSprite;

    [SerializeField]
    private SpriteRenderer whiteSkinSprite;
    [SerializeField]
    private Image skinImage;

    [SerializeField]
    private SpriteRenderer skinSprite;

    [SerializeField]
    private string pathSkinImage;

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime = -1)
    {
        if (skinImage != null)
        {
            // The path is the prefix plus the enum name, e.g. prefix "Bg_" with BlackSkin loads
            // "Bg_BlackSkin". Either target may be left empty, and each non-null one gets its own
            // load.
            skinImage.sprite = Resources.Load<Sprite>(pathSkinImage + skinType.ToString());
        }
        if (skinSprite != null)
        {
            skinSprite.sprite = Resources.Load<Sprite>(pathSkinImage + skinType.ToString());
        }
    }
}
