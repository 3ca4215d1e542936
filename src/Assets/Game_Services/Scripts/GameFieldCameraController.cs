/*
 * Fits the game camera to a field size. Init caches the attached Camera in the static GameCamera
 * and must run before CalculateCameraSize. That method picks an orthographic size that fits the
 * field and then shifts the camera down.
 */
using UnityEngine;

public class GameFieldCameraController : MonoBehaviour
{
    public static Camera GameCamera { get; private set; }

    public void Init()
    {
        GameCamera = GetComponent<Camera>();        
    }

    public void Start()
    {
    }

    public void CalculateCameraSize(Vector2 gameFieldGridSize)
    {
        // Sets the half-height that makes the field width fill the screen. For example, a width of
        // 10 on a 1080x1920 screen gives 10*1920/1080*0.5 ≈ 8.89.
        GameCamera.orthographicSize = gameFieldGridSize.x * Screen.height / Screen.width * 0.5f;

        if((GameCamera.orthographicSize * 2) < gameFieldGridSize.y)
        {
            GameCamera.orthographicSize = gameFieldGridSize.y / 2;
        }

        float heightMove = -(GameCamera.orthographicSize * 2) * 0.08f; // сместить камеру на 8% от высоты вниз, для установки поля во вьюпорт выше элементов
        // The shift is added to the current local position, so each call moves the camera further
        // down.
        GameCamera.gameObject.transform.localPosition = GameCamera.gameObject.transform.localPosition + new Vector3(0, heightMove, 0);
    }
}
