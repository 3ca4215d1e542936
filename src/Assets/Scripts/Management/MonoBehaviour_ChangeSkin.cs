/*
 * Base for components that restyle themselves when the game skin changes, given the new skin and a
 * transition time.
 */
using UnityEngine;

public abstract class MonoBehaviour_ChangeSkin : MonoBehaviour
{
    public abstract void ChangeSkin(eGameSkinType skinType, float transitionTime);
}
