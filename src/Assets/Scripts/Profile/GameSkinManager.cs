/*
 * Persists a new skin choice, then pushes it with a 0.7 s transition to the root view of the
 * active scene, found by comparing the scene name with the eSceneName entry's name. In any other
 * scene the change is only saved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameSkinManager
{
    public const float changeSkinTransitionTime = 0.7f;

    public static void ChangeSkin(eGameSkinType value)
    {
        PlayerProfile.SetGameSkinType(value);
        if (SceneManager.GetActiveScene().name == eSceneName.MainMenu.ToString())
        {
            ViewMainMenu.Instance.ChangeSkinMain(PlayerProfile.GameSkinType, changeSkinTransitionTime);
        }
        if (SceneManager.GetActiveScene().name == eSceneName.GameField.ToString())
        {
            GameFieldManager.Instance.ChangeSkinMain(PlayerProfile.GameSkinType, changeSkinTransitionTime);
        }
    }
}
