/*
 * Tutorial-finished window whose play button plays the click sound and then loads the game field
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;



public class ViewTutorialComplete : MonoBehaviour
{
    [SerializeField]
    private Button buttonPlay;

    private void Start()
    {
        buttonPlay.onClick.AddListener(OnButtonPlay);
    }

    private void OnButtonPlay()
    {
        AudioController.PlaySound(eSoundClip.ButtonPush);
        GameManager.Instance.LoadScene(eSceneName.GameField);
    }
}
