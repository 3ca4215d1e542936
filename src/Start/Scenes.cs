/*
 * Register gives SceneManager one builder per eSceneName, keyed by the enum's ToString. Each
 * builder makes root objects through Build and adds scripts with their serialized fields given by
 * name, creating every referenced part before the script that takes it. The GameField builder
 * wires the grid, object manager, panel, score panel, UI and tutorial into GameFieldManager last.
 * Both builders end with Build.ActivateRoots.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The two scenes, built in code in place of Unity's scene files.
public static class Scenes
{
    public static void Register()
    {
        SceneManager.RegisterScene(eSceneName.MainMenu.ToString(), BuildMainMenu);
        SceneManager.RegisterScene(eSceneName.GameField.ToString(), BuildGameField);
    }

    private static void BuildMainMenu()
    {
        // Camera at z -10, looking at the z = 0 plane that Player.Hold maps screen points onto.
        Build.Root("Main Camera", 0f, 0f, -10f).AddComponent<Camera>();

        GameObject menu = Build.Root("ViewMainMenu");
        Image background = Build.Child("Background", menu).AddComponent<Image>();
        // The background image follows the skin through SkinImageController, using the path prefix
        // Textures/MainMenuBackground_.
        SkinImageController backgroundSkin = Build.Add<SkinImageController>(background.gameObject, "skinImage", background, "pathSkinImage", "Textures/MainMenuBackground_");
        Build.Add<ViewMainMenu>(menu,
            "buttonPlay", Build.Button("ButtonPlay", menu),
            "gameObjectChangeSkinList", Build.List(backgroundSkin, Build.SkinToggle(menu)));

        // Runs once every field is set. ViewMainMenu.Awake passes the saved skin through
        // gameObjectChangeSkinList, so that list must be filled before the menu wakes.
        Build.ActivateRoots();
    }

    private static void BuildGameField()
    {
        GameObject cameraObject = Build.Root("Main Camera", 0f, 0f, -10f);
        cameraObject.AddComponent<Camera>();
        GameFieldCameraController cameraController = cameraObject.AddComponent<GameFieldCameraController>();

        GameObject canvas = Build.Root("CanvasGameField");
        RawImage screenshotImage = Build.Child("ScreenshotImage", canvas).AddComponent<RawImage>();
        // Alpha 0, so the screenshot image starts fully transparent and covers nothing until its
        // colour changes.
        screenshotImage.color = new Color(1f, 1f, 1f, 0f);

        GameObject gridObject = Build.Root("GameFieldGrid");
        // 9 by 9 cells, with a 9 by 9 background sprite to match. Player.Screen reads
        // CellsInGameField, so these numbers also set the printed board.
        GameFieldGrid grid = Build.Add<GameFieldGrid>(gridObject,
            "cellsInGameField", new Point(9, 9),
            "gameFieldGridBackgroundImage", Build.Sprite("GameFieldGridBackground", gridObject, "Textures/GameFieldGridBackground", 9f, 9f),
            "gameFieldGridCellsContainer", Build.Child("Cells", gridObject).transform,
            "gameFieldGridObjectsContainer", Build.Child("Objects", gridObject).transform);

        // No serialized fields. Player.Settle polls this manager's gameFieldStatus through its
        // Instance.
        GameFieldObjectManager objectManager = Build.Root("GameFieldObjectManager").AddComponent<GameFieldObjectManager>();

        GameObject panelObject = Build.Root("GameFieldObjectPanel");
        GameObject reloadObject = Build.Child("ButtonReload", panelObject, 0f, -2.4f);
        BoxCollider reloadCollider = reloadObject.AddComponent<BoxCollider>();
        // The reload button sits 2.4 below the panel centre, with a 1.2 by 0.7 collider around a
        // 0.6 by 0.6 sprite.
        reloadCollider.size = new Vector3(1.2f, 0.7f, 1f);
        GameFieldObjectPanelButtonReloadScript buttonReload = Build.Add<GameFieldObjectPanelButtonReloadScript>(reloadObject,
            "spriteRenderer", Build.Sprite("ReloadSprite", reloadObject, "Textures/ButtonReload", 0.6f, 0.6f),
            "boxCollider", reloadCollider,
            "numberOfUsesText", Build.Text("NumberOfUsesText", reloadObject, string.Empty),
            "adsImage", Build.Sprite("AdsIcon", reloadObject, null, 0.4f, 0.4f));
        // Blocks go under the Blocks child, but Player.PanelBlocks finds them by type across the
        // whole scene.
        GameFieldObjectPanel panel = Build.Add<GameFieldObjectPanel>(panelObject,
            "panelSprite", Build.Sprite("PanelSprite", panelObject, "Textures/GameFieldObjectPanel", 9f, 2f),
            "gameFieldObjectsBlocksContainer", Build.Child("Blocks", panelObject).transform,
            "buttonReload", buttonReload);

        // The score panel sits 6 units above the centre.
        GameObject scoreObject = Build.Root("GameFieldScorePanel", 0f, 6f);
        GameFieldScorePanel scorePanel = Build.Add<GameFieldScorePanel>(scoreObject,
            "currentScoreText", Build.Text("CurrentScoreText", scoreObject, "Score"),
            "currentScoreValueText", Build.Text("CurrentScoreValueText", scoreObject, "0"),
            "bestScoreText", Build.Text("BestScoreText", scoreObject, "Best"),
            "bestScoreValueText", Build.Text("BestScoreValueText", scoreObject, "0"));

        GameObject uiObject = Build.Root("GameFieldUIManager");
        Button buttonPause = Build.Button("ButtonPause", uiObject);
        GameObject pauseObject = Build.Child("ViewWindowPause", uiObject);
        // Windows are built inactive, so Engine.AwakeHierarchy skips them and they get no Awake
        // until they are shown.
        pauseObject.SetActive(false);
        ViewWindowPause windowPause = Build.Add<ViewWindowPause>(pauseObject,
            "buttonPlay", Build.Button("ButtonPlay", pauseObject),
            "buttonHome", Build.Button("ButtonHome", pauseObject),
            "buttonRetry", Build.Button("ButtonRetry", pauseObject),
            "infoPauseText", Build.Text("InfoPauseText", pauseObject, "Pause"),
            "gameObjectChangeSkinList", Build.List(Build.SkinToggle(pauseObject)));
        GameObject deathObject = Build.Child("ViewWindowDeath", uiObject);
        deathObject.SetActive(false);
        ViewWindowDeath windowDeath = Build.Add<ViewWindowDeath>(deathObject,
            "buttonHome", Build.Button("ButtonHome", deathObject),
            "buttonRetry", Build.Button("ButtonRetry", deathObject),
            "infoDeathText", Build.Text("InfoDeathText", deathObject, "Game over"));
        GameObject tutorialCompleteObject = Build.Child("ViewTutorialComplete", uiObject);
        tutorialCompleteObject.SetActive(false);
        // This text is a plain child that no field refers to; only the window's button is wired.
        Build.Text("TutorialCompleteText", tutorialCompleteObject, "Tutorial complete");
        ViewTutorialComplete tutorialComplete = Build.Add<ViewTutorialComplete>(tutorialCompleteObject,
            "buttonPlay", Build.Button("ButtonPlay", tutorialCompleteObject));
        // The UI manager's skin list holds the pause and death windows, so the skin reaches each
        // window through it.
        GameFieldUIManager uiManager = Build.Add<GameFieldUIManager>(uiObject,
            "buttonPause", buttonPause,
            "canvasGameFieldTransform", canvas.transform,
            "viewWindowDeath", windowDeath,
            "viewWindowPause", windowPause,
            "viewTutorialComplete", tutorialComplete,
            "gameObjectChangeSkinList", Build.List(windowPause, windowDeath));

        GameObject tutorialObject = Build.Root("GameFieldTutorialManager");
        GameObject handPointer = Build.Child("HandPointer", tutorialObject);
        // The pointer gets a CanvasGroup, the component that DOFade tweens.
        handPointer.AddComponent<CanvasGroup>();
        GameFieldTutorialManager tutorialManager = Build.Add<GameFieldTutorialManager>(tutorialObject,
            "infoPanelText", Build.Text("InfoText", tutorialObject, string.Empty),
            "handPointer", handPointer);

        GameObject managerObject = Build.Root("GameFieldManager");
        SpriteRenderer background = Build.Sprite("GameFieldBackground", managerObject, null, 10f, 18f);
        // Here SkinImageController drives a SpriteRenderer through skinSprite, whereas the menu
        // passes an Image as skinImage.
        SkinImageController backgroundSkin = Build.Add<SkinImageController>(background.gameObject, "skinSprite", background, "pathSkinImage", "Textures/GameFieldBackground_");
        // Its gameObjectChangeSkinList names the six parts that follow the skin, as ViewMainMenu's
        // list does for the menu.
        Build.Add<GameFieldManager>(managerObject,
            "screenshotImage", screenshotImage,
            "gameFieldBackground", background,
            "gameFieldArea", Build.Sprite("GameFieldArea", managerObject, "Textures/GameFieldArea", 10f, 16f),
            "gameFieldGrid", grid,
            "gameFieldObjectManager", objectManager,
            "gameFieldObjectPanel", panel,
            "gameFieldScorePanel", scorePanel,
            "gameFieldUIManager", uiManager,
            "gameFieldCameraController", cameraController,
            "gameFieldTutorialManager", tutorialManager,
            "gameObjectChangeSkinList", Build.List(grid, objectManager, panel, scorePanel, uiManager, backgroundSkin));

        Build.ActivateRoots();
    }
}
