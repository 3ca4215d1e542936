/*
 * Shows a blast tile in the profile's current skin, scaled to the given size, then fades it to
 * transparent over one second and destroys its own game object.
 */
using DG.Tweening;
using UnityEngine;

public class BoosterBombBlowUpAnimation : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer spriteRenderer;

    public void PlayAnimation(Vector2 size)
    {
        spriteRenderer.sprite = Resources.Load<Sprite>("Textures/BoosterBomb_" + PlayerProfile.GameSkinType.ToString() + "_RedCell");
		spriteRenderer.gameObject.transform.localScale = new Vector3(size.x / spriteRenderer.bounds.size.x, size.y / spriteRenderer.bounds.size.y, 1);
        spriteRenderer.DOColor(new Color(1, 1, 1, 0), 1).OnComplete(() => Destroy(gameObject));
    }
}
