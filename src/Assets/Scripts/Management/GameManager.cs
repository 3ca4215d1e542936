/*
 * Keeps one persistent GameManager across scene loads and loads scenes by name.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private static GameManager instance;
    public static GameManager Instance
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
        // This runs before the duplicate check, so every instance is marked persistent; a later
        // duplicate then destroys its own GameObject.
        DontDestroyOnLoad(this);
        if (instance == null)
        {
            instance = this;
            Init();
        }
        else
        {
            if (instance != this)
            {
                Debug.LogError("[GameManager:Awake]: There are several GameManager!");

                Destroy(gameObject);
            }
        }

    }

    public void Init()
    {
    }

    public void LoadScene(eSceneName sceneName)
    {
        // Uses the enum member's name, so each eSceneName member must match a scene name in the
        // build.
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName.ToString());
    }
}
