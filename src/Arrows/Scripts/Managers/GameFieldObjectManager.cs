/*
 * Drives the turn cycle of the arrow game field from Unity's Update. It tracks which field objects
 * are active and moves a status machine through moving, matching, filling and waiting, running the
 * match, bomb, refill and end-of-game checks each status needs. Field objects report through
 * StartActivityOfGameFieldObject and EndingActivityOfGameFieldObject, which feed two lists: one
 * counts what is still in motion, the other holds candidates to test for matches once motion
 * stops. HandleGameFieldStatus makes at most one status change per frame, then runs entry actions
 * by comparing the new status with the one the frame began with. Init must run before any create
 * or generate method, because those instantiate the prefabs it loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Overrides ChangeSkin from MonoBehaviour_ChangeSkin so a skin change reaches every field object,
/// not only this component.
/// </summary>
public class GameFieldObjectManager : MonoBehaviour_ChangeSkin {
    
	/// <summary>
	/// ChangeGameFieldStatus only moves between the four values other than FixationOnGameField;
	/// CheckGameFieldStatus acts on FixationOnGameField when the public field holds it.
	/// </summary>
	public enum eGameFieldStatus {
        WaitingForPlayerAction,
        MovingOnGameField,
        MatchingOnGameField,
        FixationOnGameField,
        FillingGameField
    }
    
    private static GameFieldObjectManager instance;

    /// <summary>
    /// Static access point with a public setter. CheckGameFieldStatus sends its match and bomb
    /// calls through this property rather than through this, so they reach whichever object was
    /// assigned here.
    /// </summary>
    public static GameFieldObjectManager Instance {
        get {
            return instance;
        }

        set {
            instance = value;
        }
    }

    /// <summary>
    /// Public and serialized, so it starts at the enum default, WaitingForPlayerAction, unless a
    /// serialized value overrides it.
    /// </summary>
    public GameFieldObjectManager.eGameFieldStatus gameFieldStatus;
    /// <summary>
    /// Snapshot taken at the start of every HandleGameFieldStatus; entry actions compare against it
    /// so they run once per transition instead of every frame.
    /// </summary>
    private GameFieldObjectManager.eGameFieldStatus previousGameFieldStatus;

    /// <summary>
    /// Invoked once per frame before the subscribed objects get their UpdateCall.
    /// </summary>
    public System.Action OnUpdate;

    private GameObject gameFieldArrowPrefab;
    private GameObject gameFieldBoosterBombPrefab;

    private GameObject scoreAccrualsAnimationPrefab;
    private GameObject boosterBombBlowUpAnimationPrefab;

    // Lists for Update and LateUpdate subscriptions
    private List<IGameFieldObjectUpdateCall> subscribedForUpdateCalls = new List<IGameFieldObjectUpdateCall>();
    /// <summary>
    /// Add performs no duplicate check, so an object subscribed twice is called twice per frame.
    /// </summary>
    private List<IGameFieldObjectLateUpdateCall> subscribedForLateUpdateCalls = new List<IGameFieldObjectLateUpdateCall>();

    /// <summary>
    /// May hold the same object more than once, because AddActiveGameFieldObject does not check;
    /// the status machine only looks at whether Count is zero.
    /// </summary>
    private List<GameFieldObjectBase> activeGameFieldObjects = new List<GameFieldObjectBase>();

    /// <summary>
    /// Unique match candidates. They stay here after their activity ends and are tested together at
    /// the next Matching pass, then cleared.
    /// </summary>
    private List<GameFieldObjectBase> checkMatchActiveGameFieldObjects = new List<GameFieldObjectBase>();

    private bool lockedPlayerActions;

    /// <summary>
    /// Combo multiplier for the current player step. Each matched group adds 1 before scoring, and
    /// entering WaitingForPlayerAction resets it to 0. Example: the second 4-arrow group of a step
    /// scores 10 x 2 = 20. Starting at 1 means matches before the first wait score from a
    /// multiplier of 2.
    /// </summary>
    private int matchesOnThisStep = 1;

    /// <summary>
    /// True while a refill spawn chain is still showing; it holds the status in FillingGameField
    /// until ShowSpawnGameFieldObjectAnimation finishes.
    /// </summary>
    private bool fillingOnGameField;
    /// <summary>
    /// Marks that this player step has already been refilled. True selects Matching -&gt; Waiting,
    /// false selects Matching -&gt; Filling. Starting true means the initial board is not refilled
    /// before the first wait.
    /// </summary>
    private bool fillGameFieldOnThisStep = true;

    private GeneratorOfGameFieldObjects generatorOfGameFieldObjects = new GeneratorOfGameFieldObjects();

    /// <summary>
    /// Queue of refill data still to spawn, consumed from the front one item per finished spawn
    /// animation.
    /// </summary>
    private List<GameFieldObjectData> generatedGameFieldObjectsDataForShowSpawnAnimation = new List<GameFieldObjectData>();
    
    /// <summary>
    /// Arrows already shown by the current spawn chain; their InitDataCalls is deferred until the
    /// whole chain is done.
    /// </summary>
    private List<GameFieldObjectMovingInDirectionBase> spawnedGameFieldObjectsForShowSpawnAnimation = new List<GameFieldObjectMovingInDirectionBase>();

    public GeneratorOfGameFieldObjects GeneratorOfGameFieldObjects {
        get {
            return generatorOfGameFieldObjects;
        }
    }

    /// <summary>
	/// Initialize GameFieldObjectManager
	/// </summary>
	public void Init() {
		// Resource paths are relative to a Resources folder; every Create method and both
		// animation factories instantiate these fields.
		gameFieldArrowPrefab = Resources.Load<GameObject>("GameField/GameFieldObjects/GameFieldArrow");
		gameFieldBoosterBombPrefab = Resources.Load<GameObject>("GameField/GameFieldObjects/GameFieldBoosterBomb");

        scoreAccrualsAnimationPrefab = Resources.Load<GameObject>("GameField/ScoreAccrualsAnimation");
        boosterBombBlowUpAnimationPrefab = Resources.Load<GameObject>("GameField/BoosterBombBlowUpAnimation");
    }

    public void GenerateGameField() {
        // Tutorial levels place a fixed layout; other levels generate 30 arrows at random.
        if (GameFieldManager.Instance.IsTutorialLevel) {
            GenerateTutorialGameFieldObjects();
        } else {
            GenerateGameFieldObjects(30);
        }

        AudioController.PlaySound(eSoundClip.LevelStart);
    }

    // Update is called once per frame
    void Update() {
        if (OnUpdate != null) {
            OnUpdate();
        }

        // Runs after OnUpdate and before status handling, so activity that objects start or end in
        // their UpdateCall is already counted when the status is evaluated this frame. Subscribing
        // or unsubscribing from inside UpdateCall changes the list being iterated.
        subscribedForUpdateCalls.ForEach((item) => {
            item.UpdateCall();
        });

        // Handled after all object updates so the activity lists reflect this frame.
        HandleGameFieldStatus();
    }

    void LateUpdate() {
        // Same pattern as Update, but for the IGameFieldObjectLateUpdateCall subscribers, with no
        // status handling.
        subscribedForLateUpdateCalls.ForEach((item) => { 
            item.LateUpdateCall();
        });
    }

    /// <summary>
	/// Changes the skin of MonoBehaviour_ChangeSkin.
	/// For override
	/// </summary>
	/// <param name="skinType">skin type</param>
	/// <param name="transitionTime">transition time</param>
	public override void ChangeSkin(eGameSkinType skinType, float transitionTime) {
        // FindObjectsOfType returns active objects in the scene, so inactive field objects keep
        // their old skin; every one found gets the same transition time.
        FindObjectsOfType<GameFieldObjectBase>().ForEach((item) => {
            item.ChangeSkin(skinType, transitionTime);
        });
    }

    // Subscribes the specified object for update calls.
    public void SubscribeForUpdateCalls(IGameFieldObjectUpdateCall gameFieldObject) {
        // No duplicate check; see the subscription lists.
        subscribedForUpdateCalls.Add(gameFieldObject);
    }

    // Subscribes for special late update calls via implementation
    // of the IGameFieldObjectLateUpdateCall interface
    public void SubscribeForLateUpdateCalls(IGameFieldObjectLateUpdateCall gameFieldObject) {
        subscribedForLateUpdateCalls.Add(gameFieldObject);
    }

    // Unsubscribes gameFieldObject from the listener list of his Update calls
    public void UnsubscribeForUpdateCalls(IGameFieldObjectUpdateCall gameFieldObject) {
        // List.Remove drops only the first occurrence, so an object subscribed twice still gets
        // one call per frame afterwards.
        subscribedForUpdateCalls.Remove(gameFieldObject);
    }

    // Unsubscribes gameFieldObject from the listener list of his LateUpdate calls
    public void UnsubscribeForLateUpdateCalls(IGameFieldObjectLateUpdateCall gameFieldObject) {
        subscribedForLateUpdateCalls.Remove(gameFieldObject);
    }

    /// <summary>
    /// Adds the active game field object.
    /// </summary>
    /// <param name="gameFieldObject">Game field object.</param>
    private void AddActiveGameFieldObject(GameFieldObjectBase gameFieldObject) {
        // Added to the active list unconditionally, so two starts need two endings before Count
        // reaches zero.
        activeGameFieldObjects.Add(gameFieldObject);

        // Kept unique here so an object that starts moving several times in one step is tested for
        // a match only once.
        if (checkMatchActiveGameFieldObjects.IndexOf(gameFieldObject) == -1) {
            checkMatchActiveGameFieldObjects.Add(gameFieldObject);
        }
    }

    /// <summary>
	/// Removes the active game field object.
	/// </summary>
	/// <param name="gameFieldObject">GameFieldObject</param>
	private void RemoveActiveGameFieldObject(GameFieldObjectBase gameFieldObject) {
        // List.Remove takes out one occurrence; an object absent from the list leaves it
        // unchanged.
        activeGameFieldObjects.Remove(gameFieldObject);
    }

    /// <summary>
    /// Starts the activity of game field object.
    /// </summary>
    /// <param name="gameFieldObject">Game field object.</param>
    public void StartActivityOfGameFieldObject(GameFieldObjectBase gameFieldObject) {
        // Entry point for field objects when they begin moving or acting; while any are active the
        // status stays in or returns to MovingOnGameField.
        AddActiveGameFieldObject(gameFieldObject);
    }

    /// <summary>
    /// Endings the activity of game field object.
    /// </summary>
    /// <param name="gameFieldObject">Game field object.</param>
    public void EndingActivityOfGameFieldObject(GameFieldObjectBase gameFieldObject, bool deleteFromCheckMatchList = false) {
        // With the default false, the object leaves the motion count but stays a match candidate
        // for the next Matching pass.
        RemoveActiveGameFieldObject(gameFieldObject);

        // Pass true for objects that should not be matched after they stop.
        if (deleteFromCheckMatchList) {
            checkMatchActiveGameFieldObjects.Remove(gameFieldObject);
        }
    }

    // Work GameFieldStatus
    private void HandleGameFieldStatus() {
        // Must be captured before ChangeGameFieldStatus so CheckGameFieldStatus can detect the
        // transition made this frame.
        previousGameFieldStatus = gameFieldStatus;

        ChangeGameFieldStatus();

        CheckGameFieldStatus();
    }

    // Change GameFieldStatus
    private void ChangeGameFieldStatus() {
        // The else-if chain allows at most one transition per frame. A normal cycle is Waiting ->
        // Moving -> Matching, back to Moving while matches set objects in motion, then Filling
        // once per step, Moving, Matching, and finally Waiting.
        if (gameFieldStatus == GameFieldObjectManager.eGameFieldStatus.WaitingForPlayerAction) {
            // Either list being non-empty means the player acted or something was spawned.
            if ((activeGameFieldObjects.Count > 0) || (checkMatchActiveGameFieldObjects.Count > 0)) {
                gameFieldStatus = GameFieldObjectManager.eGameFieldStatus.MovingOnGameField;
            }
        } else if (gameFieldStatus == GameFieldObjectManager.eGameFieldStatus.MovingOnGameField && activeGameFieldObjects.Count == 0) {
            gameFieldStatus = GameFieldObjectManager.eGameFieldStatus.MatchingOnGameField;
        } else if (gameFieldStatus == GameFieldObjectManager.eGameFieldStatus.MatchingOnGameField && activeGameFieldObjects.Count > 0) {
            gameFieldStatus = GameFieldObjectManager.eGameFieldStatus.MovingOnGameField;
        } else if (gameFieldStatus == GameFieldObjectManager.eGameFieldStatus.MatchingOnGameField && activeGameFieldObjects.Count == 0 && !fillGameFieldOnThisStep) {
            gameFieldStatus = GameFieldObjectManager.eGameFieldStatus.FillingGameField;
        } else if (gameFieldStatus == GameFieldObjectManager.eGameFieldStatus.FillingGameField && activeGameFieldObjects.Count == 0 && !fillingOnGameField) {
            gameFieldStatus = GameFieldObjectManager.eGameFieldStatus.MovingOnGameField;
        } else if (gameFieldStatus == GameFieldObjectManager.eGameFieldStatus.MatchingOnGameField && activeGameFieldObjects.Count == 0 && fillGameFieldOnThisStep) {
            gameFieldStatus = GameFieldObjectManager.eGameFieldStatus.WaitingForPlayerAction;
        }
    }

    /// <summary>
    /// Runs entry actions for the status chosen this frame. Matching work runs on every frame spent
    /// in MatchingOnGameField that has candidates, but the candidate list is cleared at the end, so
    /// each batch is processed once.
    /// </summary>
    private void CheckGameFieldStatus() {
        // Check
        if (gameFieldStatus != GameFieldObjectManager.eGameFieldStatus.WaitingForPlayerAction && previousGameFieldStatus == GameFieldObjectManager.eGameFieldStatus.WaitingForPlayerAction) {
            // The panel is locked on leaving Waiting, so the player cannot act while the field
            // resolves.
            LockedPlayerActions();
        }

        if (gameFieldStatus == GameFieldObjectManager.eGameFieldStatus.MatchingOnGameField && checkMatchActiveGameFieldObjects.Count > 0) {
            // Match || MatchAdjacent
            // First pass
            for (int index = 0; index < checkMatchActiveGameFieldObjects.Count; index++) {
                // Arrows go first, so bombs in the second pass only collect arrows that are still
                // available after matching.
                if (checkMatchActiveGameFieldObjects != null && checkMatchActiveGameFieldObjects[index] is GameFieldArrow && checkMatchActiveGameFieldObjects[index].IsAvailable()) {
                    // The candidate itself must still be available; an arrow already consumed by
                    // an earlier group in this loop is skipped.
                    Instance.MatchNearestGameFieldObjects((GameFieldArrow)checkMatchActiveGameFieldObjects[index]);
                }
            }

            // BoosterBomb || Blow up
            // Second pass
            List<Point> boosterBombBlowUpAnimationList = new List<Point>();
            for (int index = 0; index < checkMatchActiveGameFieldObjects.Count; index++) {
                // This pass checks the element itself for null before the type test.
                if (checkMatchActiveGameFieldObjects[index] != null && checkMatchActiveGameFieldObjects[index] is GameFieldBoosterBomb && checkMatchActiveGameFieldObjects[index].IsAvailable()) {
                    Instance.BlowUpNearestGameFieldObjects((GameFieldBoosterBomb)checkMatchActiveGameFieldObjects[index], boosterBombBlowUpAnimationList);

                    // Removing the bomb and stepping index back keeps the next element from being
                    // skipped.
                    checkMatchActiveGameFieldObjects.RemoveAt(index);
                    index--;
                }
            }

            // BoosterBomb || Blow up || Animation
            foreach (Point p in boosterBombBlowUpAnimationList) {
                // Each animation is placed at the cell's world position shifted by -1 on z and
                // scaled to the cell size.
                BoosterBombBlowUpAnimation bombBlowUpAnimation = CreateBoosterBombBlowUpAnimation(boosterBombBlowUpAnimationPrefab, GameFieldGrid.Instance.CellPositionToWorldPosition(p) + new Vector3(0f, 0f, -1f));
                bombBlowUpAnimation.PlayAnimation(GameFieldGrid.Instance.GetCellSize());
            }

            // Empties the candidates so this batch is not tested again; objects that start
            // activity later add themselves anew.
            checkMatchActiveGameFieldObjects.Clear();
        }

        // Runs once on entry into FixationOnGameField.
        if (gameFieldStatus == GameFieldObjectManager.eGameFieldStatus.FixationOnGameField && previousGameFieldStatus != GameFieldObjectManager.eGameFieldStatus.FixationOnGameField) {
            FixateGameFieldObjects();
        }
            
        if (gameFieldStatus == GameFieldObjectManager.eGameFieldStatus.FillingGameField && previousGameFieldStatus != GameFieldObjectManager.eGameFieldStatus.FillingGameField) {
            
            // Set before generating so the Matching pass after this refill leads to Waiting
            // instead of a second refill.
            fillGameFieldOnThisStep = true;

            if (GameFieldManager.Instance.IsTutorialLevel) {
                // Tutorial refills come from fixed data; other levels ask the generator for 3 new
                // objects.
                GenerateTutorialFillGameFieldObjects();
            } else {
                GenerateFillGameFieldObjects(3);
            }
        }

        // Step-end actions run once on entering Waiting.
        if (gameFieldStatus == GameFieldObjectManager.eGameFieldStatus.WaitingForPlayerAction && previousGameFieldStatus != GameFieldObjectManager.eGameFieldStatus.WaitingForPlayerAction) {
            if (GameFieldManager.Instance.IsTutorialLevel) {
                // The tutorial check comes before unlocking so its window can open as the step
                // finishes.
                CheckTutorialLevelGameFieldEmpty();
            }

            UnLockedPlayerActions();

            // Resets the combo so the next step's first match uses multiplier 1.
            matchesOnThisStep = 0;

            // Re-arms the single refill for the next player step.
            fillGameFieldOnThisStep = false;

            // Runs last, after unlocking, so the loss check sees the final board of the step.
            CheckExistenceOfSteps();
        }
    }

    /// <summary>
	/// Locked player actions
	/// </summary>
	private void LockedPlayerActions() {
		GameFieldObjectPanel.Instance.LockGameFieldObjectPanel();
	}

	/// <summary>
	/// Unlock player actions
	/// </summary>
	private void UnLockedPlayerActions() {
		GameFieldObjectPanel.Instance.UnlockGameFieldObjectPanel();
	}

    /// <summary>
    /// Check tutorial level game field empty
    /// </summary>
    private void CheckTutorialLevelGameFieldEmpty() {
        // Steps 0 to 3 are the scripted part; the completion check applies from step 4 on.
        if (GameFieldManager.Instance.LevelStep < 4) {
            // Tutorial is being played.
            return;
        }

        // Scans the grid and stops at the first occupied cell.
        bool gameFieldForTutorialLevelIsEmpty = true;
        for (int index0 = 0; index0 < GameFieldGrid.Instance.CellsInGameField.x && gameFieldForTutorialLevelIsEmpty; index0++) {
            for (int index1 = 0; index1 < GameFieldGrid.Instance.CellsInGameField.y && gameFieldForTutorialLevelIsEmpty; index1++) {
                if (GameFieldGrid.Instance.GetGameFieldGridCell(new Point(index0, index1)).GameFieldObjectsOnCell.Count != 0) {
                    gameFieldForTutorialLevelIsEmpty = false;
                }
            }
        }

        // The tutorial is marked shown and reported done every time this check runs from step 4
        // on, whether or not the board is empty.
        GameFieldTutorialManager.SetTutorialShowed();
        GameFieldManager.Instance.SendTutorialDone();

        // The completion window opens only when no cell holds any object.
        if (gameFieldForTutorialLevelIsEmpty) {
            GameFieldUIManager.Instance.OpenTutorialCompleteWindow();
        }
    }

    /// <summary>
    /// Decides whether the player can still place any block offered by the panel. It checks three
    /// footprints: one free cell, two free cells side by side on x, and two on y. If none of the
    /// offered types fits, the level ends.
    /// </summary>
    private void CheckExistenceOfSteps() {
        List<GameFieldObjectsBlockType> existBlockTypeFreeSpaceList = new List<GameFieldObjectsBlockType>();

        // Each scan stops at its first hit, since only existence matters.
        bool existSingleBlockFreeSpace = false;
        for (int index_0 = 0; index_0 < GameFieldGrid.Instance.CellsInGameField.x && !existSingleBlockFreeSpace; index_0++) {
            for (int index_1 = 0; index_1 < GameFieldGrid.Instance.CellsInGameField.y && !existSingleBlockFreeSpace; index_1++) {
                if (GameFieldGrid.Instance.GetGameFieldGridCell(new Point(index_0, index_1)).GameFieldObjectsOnCell.Count == 0) {
                    existSingleBlockFreeSpace = true;
                }
            }
        }
        if (existSingleBlockFreeSpace) {
            existBlockTypeFreeSpaceList.Add(GameFieldObjectsBlockType.singleBlock);
        }

        bool existHalfSquareBlockHorizontallyFreeSpace = false;
        // x stops one short so the x + 1 neighbour stays inside the grid.
        for (int index_0 = 0; index_0 < GameFieldGrid.Instance.CellsInGameField.x - 1 && !existHalfSquareBlockHorizontallyFreeSpace; index_0++) {
            for (int index_1 = 0; index_1 < GameFieldGrid.Instance.CellsInGameField.y && !existHalfSquareBlockHorizontallyFreeSpace; index_1++) {
                if (GameFieldGrid.Instance.GetGameFieldGridCell(new Point(index_0, index_1)).GameFieldObjectsOnCell.Count == 0 && GameFieldGrid.Instance.GetGameFieldGridCell(new Point(index_0 + 1, index_1)).GameFieldObjectsOnCell.Count == 0) {
                    existHalfSquareBlockHorizontallyFreeSpace = true;
                }
            }
        }
        if (existHalfSquareBlockHorizontallyFreeSpace) {
            existBlockTypeFreeSpaceList.Add(GameFieldObjectsBlockType.halfSquareBlockHorizontal);
        }

        bool existHalfSquareBlockVerticallyFreeSpace = false;
        for (int index_0 = 0; index_0 < GameFieldGrid.Instance.CellsInGameField.x && !existHalfSquareBlockVerticallyFreeSpace; index_0++) {
            // y stops one short so the y + 1 neighbour stays inside the grid.
            for (int index_1 = 0; index_1 < GameFieldGrid.Instance.CellsInGameField.y - 1 && !existHalfSquareBlockVerticallyFreeSpace; index_1++) {
                if (GameFieldGrid.Instance.GetGameFieldGridCell(new Point(index_0, index_1)).GameFieldObjectsOnCell.Count == 0 && GameFieldGrid.Instance.GetGameFieldGridCell(new Point(index_0, index_1 + 1)).GameFieldObjectsOnCell.Count == 0) {
                    existHalfSquareBlockVerticallyFreeSpace = true;
                }
            }
        }
        if (existHalfSquareBlockVerticallyFreeSpace) {
            existBlockTypeFreeSpaceList.Add(GameFieldObjectsBlockType.halfSquareBlockVertical);
        }

        // stepExists is true when at least one panel block type is in the fitting list. Example:
        // the panel offers only halfSquareBlockHorizontal and the board has only isolated free
        // cells, so the list holds singleBlock alone and stepExists is false. An empty panel list
        // also gives false, because TrueForAll on an empty list returns true.
        bool stepExists = !GameFieldObjectPanel.Instance.GetGameFieldObjectsBlockTypes().TrueForAll((item) => {
            return !existBlockTypeFreeSpaceList.Contains(item);
        });

        // No placement fits, so the level-end sound plays and the death window opens.
        if (!stepExists) {
            AudioController.PlaySound(eSoundClip.LevelEnd);
            GameFieldUIManager.Instance.OpenDeathWindow();
        }
    }

    // Find for nearest GameFieldObject and match
    public void MatchNearestGameFieldObjects(GameFieldArrow primaryGameFieldObject) {
        // One connected group per colour searched. Each group is scored and matched on its own, so
        // one rainbow arrow can be part of several groups.
        List<List<GameFieldArrow>> groupOfMatchedByColorGameFieldObjects = new List<List<GameFieldArrow>> { };

        // A coloured arrow searches only its own colour; rainbow neighbours join through the BFS
        // filter.
        if (primaryGameFieldObject.arrowColor != ArrowColor.Rainbow) {
            // Find all nearest GameFieldArrow, directionOfMoving exclude
            // Add List = Find all nearest GameFieldArrow and match
            groupOfMatchedByColorGameFieldObjects.Add(FindAllNearestAvailableGameFieldObjects(primaryGameFieldObject, primaryGameFieldObject.arrowColor));
        } else {
            // A rainbow arrow tries every ArrowColor by casting indices 0 to Length - 1, which
            // covers the enum only if its values run contiguously from 0.
            for (int index = 0; index < Enum.GetValues(typeof(ArrowColor)).Length; index++) {
                groupOfMatchedByColorGameFieldObjects.Add(FindAllNearestAvailableGameFieldObjects(primaryGameFieldObject, (ArrowColor)index));
            }
        }

        foreach (List<GameFieldArrow> matchedGameFieldObjects in groupOfMatchedByColorGameFieldObjects) {
            // Match
            //
            // Match objects on GameField
            // Count matched objects need 3 or more
            if (matchedGameFieldObjects.Count >= 3) {
                // Incremented before scoring, so this group's multiplier already counts itself.
                matchesOnThisStep += 1;

                AudioController.PlaySound(eSoundClip.Match);

                // Base points before the combo multiplier; see CalculateMatchScore.
                int accruals = CalculateMatchScore(matchedGameFieldObjects);

                // The score popup goes at the mean of the matched arrows' ToXYVector3 positions.
                Vector3 middlePositionOfMatchedGameFieldObjects = Vector3.zero;
                foreach (GameFieldArrow gfo in matchedGameFieldObjects) {
                    middlePositionOfMatchedGameFieldObjects += gfo.gameObject.transform.position.ToXYVector3();
                }
                middlePositionOfMatchedGameFieldObjects /= matchedGameFieldObjects.Count;

                ScoreAccrualsAnimation scoreAccrualsAnimation = CreateScoreAccrualsAnimation(scoreAccrualsAnimationPrefab, middlePositionOfMatchedGameFieldObjects);
                // The popup receives base points and multiplier separately; the saved score below
                // is their product.
                scoreAccrualsAnimation.SetScoreAccruals(accruals, matchesOnThisStep);
                scoreAccrualsAnimation.PlayAnimation();

                // Tutorial matches show the popup but change no saved score.
                if (!GameFieldManager.Instance.IsTutorialLevel) {
                    // Save score
                    PlayerProfile.EditPlayerScore(accruals * matchesOnThisStep);
                    GameFieldManager.Instance.SendPlayerImprovedHighestScore();
                    GameFieldScorePanel.Instance.UpdateCurrentPlayerScore();
                }
                
                // Matching happens after scoring, so the group's positions and count are read
                // before the objects react.
                foreach (GameFieldArrow gameFieldObject in matchedGameFieldObjects) {
                	gameFieldObject.MatchGameFieldObject();
                }
            }
        }
    }

    /// <summary>
    /// Blows up the 3 x 3 cells centred on the bomb, clipped to the grid. Every in-range cell is
    /// queued for an animation. Available arrows score 1 point each, and the bomb itself is
    /// destroyed last.
    /// </summary>
    public void BlowUpNearestGameFieldObjects(GameFieldBoosterBomb primaryGameFieldObject, List<Point> boosterBombBlowUpAnimationList) {
        List<GameFieldObjectMovingInDirectionBase> blowUpGameFieldObjects = new List<GameFieldObjectMovingInDirectionBase> { };

        // Distance in cells from the bomb in each axis; 1 gives a 3 x 3 square, for example x from
        // 4 to 6 for a bomb at x = 5.
        int range = 1;
        for (int x = primaryGameFieldObject.GetPosition().x - range; x <= primaryGameFieldObject.GetPosition().x + range; x++) {
            for (int y = primaryGameFieldObject.GetPosition().y - range; y <= primaryGameFieldObject.GetPosition().y + range; y++) {
                if (GameFieldGrid.Instance.PointIsInGridRange(new Point(x, y))) {
                    // Edge cells outside the grid are neither animated nor searched.
                    boosterBombBlowUpAnimationList.Add(new Point(x, y));

                    foreach (GameFieldObjectBase gameFieldObject in GameFieldGrid.Instance.GetGameFieldGridCell(new Point(x, y)).GameFieldObjectsOnCell) {
                        // Only available arrows are collected; other object types, including other
                        // bombs, are left untouched.
                        if (gameFieldObject.IsAvailable() && gameFieldObject is GameFieldArrow) {
                            blowUpGameFieldObjects.Add((GameFieldObjectMovingInDirectionBase)gameFieldObject);
                        }
                    }
                }
            }
        }

        AudioController.PlaySound(eSoundClip.Bomb);

        // Scored before the bomb is added to the list, so the bomb never counts toward its own
        // points.
        int accruals = CalculateBlowUpScore(blowUpGameFieldObjects);
        // A bomb that hits no arrows shows no popup.
        if (accruals > 0) {
            Vector3 middlePositionOfMatchedGameFieldObjects = primaryGameFieldObject.gameObject.transform.position.ToXYVector3();

            ScoreAccrualsAnimation scoreAccrualsAnimation = CreateScoreAccrualsAnimation(scoreAccrualsAnimationPrefab, middlePositionOfMatchedGameFieldObjects);
            scoreAccrualsAnimation.SetScoreAccruals(accruals, 1);
            scoreAccrualsAnimation.PlayAnimation();
        }

        // Unlike matching, the score is saved even when accruals is 0, and it has no combo
        // multiplier.
        if (!GameFieldManager.Instance.IsTutorialLevel) {
            // Save score
            PlayerProfile.EditPlayerScore(accruals);
            GameFieldManager.Instance.SendPlayerImprovedHighestScore();
            GameFieldScorePanel.Instance.UpdateCurrentPlayerScore();
        }

        // The bomb is destroyed together with the arrows it hit.
        blowUpGameFieldObjects.Add(primaryGameFieldObject);
        foreach (GameFieldObjectMovingInDirectionBase gameFieldObject in blowUpGameFieldObjects) {
            gameFieldObject.BlowUpGameFieldObject();
        }
    }

    /// <summary>
	/// Fixates the game field objects that have a neighbour of the same color.
	/// </summary>
	private void FixateGameFieldObjects() {
        // Collected during the scan and fixated afterwards, so fixating one object cannot change
        // the neighbour tests of the rest.
        List<GameFieldObjectBase> fixatedGameFieldObjects = new List<GameFieldObjectBase> { };

        // Four orthogonal offsets; diagonal cells do not count as neighbours.
        List<Point> neighbourPoints = new List<Point> { };
        neighbourPoints.Add(new Point(-1, 0));
        neighbourPoints.Add(new Point(1, 0));
        neighbourPoints.Add(new Point(0, -1));
        neighbourPoints.Add(new Point(0, 1));

        for (int index_0 = 0; index_0 < GameFieldGrid.Instance.CellsInGameField.x; index_0++) {
            for (int index_1 = 0; index_1 < GameFieldGrid.Instance.CellsInGameField.y; index_1++) {
                foreach (GameFieldObjectBase gfo in GameFieldGrid.Instance.GetGameFieldGridCell(new Point(index_0, index_1)).GameFieldObjectsOnCell) {
                    // Rainbow arrows and arrows without a direction are never fixated.
                    if (gfo is GameFieldArrow && (gfo as GameFieldArrow).arrowColor != ArrowColor.Rainbow && (gfo as GameFieldArrow).directionOfTravel != GameFieldObjectDirectionOfMoving.None) {
                        bool isNeighbour = false;
                        foreach (Point p in neighbourPoints) {
                            if (GameFieldGrid.Instance.PointIsInGridRange(new Point(index_0, index_1) + p)) {
                                // The neighbour must hold an arrow of exactly the same colour; a
                                // rainbow neighbour does not qualify because its colour differs.
                                if (GameFieldGrid.Instance.GetGameFieldGridCell(new Point(index_0, index_1) + p).GameFieldObjectsOnCell.Exists((item) => {
                                    // Same color (gfo)
                                    return item is GameFieldArrow && (item as GameFieldArrow).arrowColor == (gfo as GameFieldArrow).arrowColor;
                                })) {
                                    isNeighbour = true;
                                    // Found (neighbour)
                                    break;
                                }
                            }
                        }

                        // Add to list for fixation
                        if (isNeighbour) {
                            fixatedGameFieldObjects.Add(gfo);
                        }
                    }
                }
            }
        }

        foreach (GameFieldObjectBase gfo in fixatedGameFieldObjects) {
            gfo.FixateGameFieldObject();
        }
    }

	/// <summary>
	/// 5 points for 3 arrows, doubling for each arrow beyond 3: 3 -&gt; 5, 4 -&gt; 10, 5 -&gt; 20.
	/// Lists shorter than 4 skip the loop and return 5.
	/// </summary>
	private int CalculateMatchScore(List<GameFieldArrow> matchList) {
        int result = 5;

        for (int index = 3; index < matchList.Count; index++) {
            result *= 2;
        }

		return result;
	}

    /// <summary>
    /// One point per blown-up arrow; the bomb is not in the list when this is called.
    /// </summary>
    private int CalculateBlowUpScore(List<GameFieldObjectMovingInDirectionBase> blowUpList) {
        return blowUpList.Count;
    }

    // BFS algorithm
    /// <summary>
	/// Find the nearest available GameFieldObjects for the specified startGameFieldObject.
	/// Check all nearest GameFieldObjects and return List BFS
	/// </summary>
	/// <returns>List of BFS nearest available GameFieldObjects</returns>
	/// <param name="startGameFieldObject">Start GameFieldObject</param>
	/// <param name="startGameFieldObjectColor">Start GameFieldObject color</param>
	private List<GameFieldArrow> FindAllNearestAvailableGameFieldObjects(GameFieldArrow startGameFieldObject, ArrowColor startGameFieldObjectColor) {
        // Breadth-first search outward from the start arrow. Neighbours join if they are available
        // arrows, not moving, and of the requested colour or rainbow. The result lists the start
        // first, then arrows in visiting order.
        List<GameFieldArrow> gameFieldObjectsBFS = new List<GameFieldArrow>();
        List<GameFieldArrow> gameFieldObjectsQueue = new List<GameFieldArrow>();
        List<GameFieldArrow> gameFieldObjectsVisited = new List<GameFieldArrow> { };

        // Add start element and match
        gameFieldObjectsBFS.Add(startGameFieldObject);
        gameFieldObjectsQueue.Add(startGameFieldObject);
        gameFieldObjectsVisited.Add(startGameFieldObject);

        while (gameFieldObjectsQueue.Count > 0) {
            // New element of queue
            GameFieldArrow gameFieldObject = gameFieldObjectsQueue[0];
            // Taking from index 0 makes the list act as a FIFO queue.
            gameFieldObjectsQueue.RemoveAt(0);

            List<Point> nearestGFOpoints = GameFieldGrid.Instance.GetNeighbours(gameFieldObject.GetPosition());
            List<GameFieldArrow> nearestGameFieldObject = new List<GameFieldArrow>();

            foreach (Point point in nearestGFOpoints) {
                GameFieldGrid.Instance.GetGameFieldGridCell(point).GameFieldObjectsOnCell.FindAll((item) => {
                    // isMoving excludes arrows still in transit, so only settled arrows join a
                    // group.
                    return item is GameFieldArrow && (item as GameFieldArrow).IsAvailable() && !(item as GameFieldArrow).isMoving && ((item as GameFieldArrow).arrowColor == startGameFieldObjectColor || (item as GameFieldArrow).arrowColor == ArrowColor.Rainbow);
                }).ForEach((item) => {
                    nearestGameFieldObject.Add((GameFieldArrow)item);
                });
            }

            foreach (GameFieldArrow i in nearestGameFieldObject) {
                // The visited list stops an arrow from being queued twice when it is next to
                // several group members.
                if (gameFieldObjectsVisited.IndexOf(i) == -1) {
                    gameFieldObjectsQueue.Add(i);
                    gameFieldObjectsVisited.Add(i);
                    gameFieldObjectsBFS.Add(i);
                }
            }
        }

        // Always contains at least the start arrow, even if it has no matching neighbours.
        return gameFieldObjectsBFS;
    }

    /// <summary>
    /// Parented to the game field canvas first, then given the world position, so the popup shows
    /// at the matched location inside the canvas.
    /// </summary>
    private ScoreAccrualsAnimation CreateScoreAccrualsAnimation(GameObject prefab, Vector3 position) {
        GameObject scoreAccrualsAnimation = Instantiate(prefab);
        scoreAccrualsAnimation.transform.SetParent(GameFieldUIManager.Instance.CanvasGameFieldTransform);
        scoreAccrualsAnimation.transform.position = position;

        ScoreAccrualsAnimation scoreAccrualsAnimationScript = scoreAccrualsAnimation.GetComponent<ScoreAccrualsAnimation>();

        return scoreAccrualsAnimationScript;
    }

    /// <summary>
    /// Placed the same way as score popups; the caller sizes it with PlayAnimation.
    /// </summary>
    private BoosterBombBlowUpAnimation CreateBoosterBombBlowUpAnimation(GameObject prefab, Vector3 position) {
        GameObject boosterBombBlowUpAnimation = Instantiate(prefab);
        boosterBombBlowUpAnimation.transform.SetParent(GameFieldUIManager.Instance.CanvasGameFieldTransform);
        boosterBombBlowUpAnimation.transform.position = position;

        BoosterBombBlowUpAnimation boosterBombBlowUpAnimationScript = boosterBombBlowUpAnimation.GetComponent<BoosterBombBlowUpAnimation>();

        return boosterBombBlowUpAnimationScript;
    }

    /// <summary>
	/// Creates the GameFieldArrow.
	/// </summary>
	/// <returns>The GameFieldArrow.</returns>
	/// <param name="prefab">GameObject prefab</param>
	/// <param name="directionOfTravel">GameFieldObject direction of travel</param>
	/// <param name="arrowColor">Arrow color</param>
	private GameFieldArrow CreateGameFieldArrow(GameObject prefab, GameFieldObjectDirectionOfMoving directionOfTravel, ArrowColor arrowColor) {
        // Unlike the animations, created arrows are not parented here; placement happens later
        // through InitData or InitDataInfo.
        GameObject arrow = Instantiate(prefab);

        GameFieldArrow _result = arrow.GetComponent<GameFieldArrow>();
        // The current skin comes from PlayerProfile, so new arrows match the skin already applied
        // to the field.
        _result.InitGraphics(directionOfTravel, arrowColor, PlayerProfile.GameSkinType);
        _result.SetCellSize(GameFieldGrid.Instance.GetCellSize());

        return _result;
    }

    /// <summary>
    /// Creates the GameFieldBoosterBomb.
    /// </summary>
    /// <returns>The GameFieldBoosterBomb.</returns>
    /// <param name="prefab">GameObject prefab</param>
    /// <param name="directionOfTravel">GameFieldObject direction of travel</param>
    private GameFieldBoosterBomb CreateGameFieldBoosterBomb(GameObject prefab, GameFieldObjectDirectionOfMoving directionOfTravel) {
        GameObject bomb = Instantiate(prefab);

        GameFieldBoosterBomb _result = bomb.GetComponent<GameFieldBoosterBomb>();
        _result.InitGraphics(directionOfTravel, PlayerProfile.GameSkinType);
        _result.SetCellSize(GameFieldGrid.Instance.GetCellSize());

        return _result;
    }

    /// <summary>
	/// Creates the GameFieldObject.
	/// </summary>
	/// <returns>The GameFieldObject.</returns>
	/// <param name="gameFieldObjectData">GameFieldObject data</param>
	public GameFieldObjectMovingInDirectionBase CreateGameFieldObject(GameFieldObjectData gameFieldObjectData) {
        // Data marked as a bomb becomes a bomb without a colour; anything else becomes an arrow of
        // the given colour.
        if (gameFieldObjectData.isBoosterBomb) {
            return CreateGameFieldBoosterBomb(gameFieldObjectData.directionOfTravel);
        } else if (!gameFieldObjectData.isBoosterBomb) {
            return CreateGameFieldArrow(gameFieldObjectData.directionOfTravel, gameFieldObjectData.arrowColor);
        }
        return null;
    }

    /// <summary>
	/// Creates the GameFieldArrow.
	/// </summary>
	/// <returns>The GameFieldArrow.</returns>
	/// <param name="directionOfTravel">GameFieldObject direction of travel</param>
	/// <param name="arrowColor">Arrow color</param>
	public GameFieldArrow CreateGameFieldArrow(GameFieldObjectDirectionOfMoving directionOfTravel, ArrowColor arrowColor) {
        return CreateGameFieldArrow(gameFieldArrowPrefab, directionOfTravel, arrowColor);
    }

    /// <summary>
    /// Creates the GameFieldBoosterBomb.
    /// </summary>
    /// <returns>The GameFieldBoosterBomb.</returns>
    /// <param name="directionOfTravel">GameFieldObject direction of travel</param>
    public GameFieldBoosterBomb CreateGameFieldBoosterBomb(GameFieldObjectDirectionOfMoving directionOfTravel) {
        return CreateGameFieldBoosterBomb(gameFieldBoosterBombPrefab, directionOfTravel);
    }

    /// <summary>
	/// Creates the GameFieldArrow with random GameFieldObjectDirectionOfMoving and ArrowColor.
	/// </summary>
	/// <returns>The GameFieldArrow.</returns>
	public GameFieldArrow CreateRandomGameFieldArrow() {
        // Random.Range with int bounds excludes the upper bound, so direction and colour are
        // picked from 1 to Length - 1 and value 0 of each enum is never chosen.
        return CreateGameFieldArrow(gameFieldArrowPrefab, (GameFieldObjectDirectionOfMoving)UnityEngine.Random.Range(1, Enum.GetValues(typeof(GameFieldObjectDirectionOfMoving)).Length), (ArrowColor)UnityEngine.Random.Range(1, Enum.GetValues(typeof(ArrowColor)).Length));
    }

    public GameFieldArrow CreateRandomGameFieldArrowRainbow() {
        // Same direction pick as CreateRandomGameFieldArrow with the colour fixed to Rainbow.
        return CreateGameFieldArrow(gameFieldArrowPrefab, (GameFieldObjectDirectionOfMoving)UnityEngine.Random.Range(1, Enum.GetValues(typeof(GameFieldObjectDirectionOfMoving)).Length), ArrowColor.Rainbow);
    }

    /// <summary>
    /// Creates the GameFieldBoosterBomb with random GameFieldObjectDirectionOfMoving.
    /// </summary>
    /// <returns>The GameFieldBoosterBomb.</returns>
    public GameFieldBoosterBomb CreateRandomGameFieldBoosterBomb() {
        // Direction value 0 is excluded here as in the arrow case.
        return CreateGameFieldBoosterBomb(gameFieldBoosterBombPrefab, (GameFieldObjectDirectionOfMoving)UnityEngine.Random.Range(1, Enum.GetValues(typeof(GameFieldObjectDirectionOfMoving)).Length));
    }

    /// <summary>
	/// Generates the game field objects.
	/// </summary>
	/// <param name="count">Count</param>
	public void GenerateGameFieldObjects(int count) {
        // Creates arrows only and ignores any bomb flag in the data; InitData places each arrow at
        // its generated position.
        List<GameFieldObjectData> data = generatorOfGameFieldObjects.GenerateGameFieldObjects(count);
        foreach (GameFieldObjectData gameFieldObjectData in data) {
            GameFieldArrow gameFieldObject = CreateGameFieldArrow(gameFieldObjectData.directionOfTravel, gameFieldObjectData.arrowColor);
            gameFieldObject.InitData(gameFieldObjectData.position);
        }
    }

    /// <summary>
	/// Generates the tutorial game field objects.
	/// </summary>
	public void GenerateTutorialGameFieldObjects() {
        // Uses the tutorial's fixed layout in place of the generator.
        List<GameFieldObjectData> data = GameFieldTutorialManager.Instance.GetTutorialGameFieldObjects();
        foreach (GameFieldObjectData gameFieldObjectData in data) {
            GameFieldArrow gameFieldObject = CreateGameFieldArrow(gameFieldObjectData.directionOfTravel, gameFieldObjectData.arrowColor);
            gameFieldObject.InitData(gameFieldObjectData.position);
        }
    }

    /// <summary>
    /// Generates the fill game field objects.
    /// </summary>
    /// <param name="count">Count</param>
    public void GenerateFillGameFieldObjects(int count) {
        // Set first so the status cannot leave FillingGameField before the spawn chain ends.
        fillingOnGameField = true;

        List<GameFieldObjectData> persistentGameFieldObjectData = new List<GameFieldObjectData>();
        List<GameFieldObjectBase> persistentGameFieldObject = new List<GameFieldObjectBase>();

        for (int vertical = 0; vertical < GameFieldGrid.Instance.CellsInGameField.x; vertical++) {
            for (int horizontal = 0; horizontal < GameFieldGrid.Instance.CellsInGameField.y; horizontal++) {
                // The x index runs over CellsInGameField.x, despite the loop variable name.
                List<GameFieldObjectBase> alreadyExistsGameFieldObjects = GameFieldGrid.Instance.GetGameFieldGridCell(new Point(vertical, horizontal)).GameFieldObjectsOnCell;
                foreach (GameFieldObjectBase gameFieldObject in alreadyExistsGameFieldObjects) {
                    // Contains removes repeats, so an object listed on more than one cell is
                    // passed to the generator once.
                    if (!persistentGameFieldObject.Contains(gameFieldObject)) {
                        persistentGameFieldObject.Add(gameFieldObject);
                    }
                }
            }
        }

        foreach (GameFieldObjectBase gameFieldObject in persistentGameFieldObject) {
            // Non-arrow objects are described to the generator as Rainbow.
            ArrowColor arrowColor = ArrowColor.Rainbow;
            if (gameFieldObject is GameFieldArrow) {
                arrowColor = (gameFieldObject as GameFieldArrow).arrowColor;
            }

            // The last argument is false for every existing object, bombs included, and the
            // direction comes from casting to GameFieldObjectMovingInDirectionBase.
            GameFieldObjectData gameFieldObjectData = new GameFieldObjectData(gameFieldObject.GetPosition(), (gameFieldObject as GameFieldObjectMovingInDirectionBase).directionOfTravel, arrowColor, false);

            persistentGameFieldObjectData.Add(gameFieldObjectData);
        }

        // The generator receives the occupied layout so it can place the new objects around it.
        List<GameFieldObjectData> data = generatorOfGameFieldObjects.GenerateFillGameFieldObjects(count, persistentGameFieldObjectData);

        // The queue is replaced, not appended to, before the chain starts.
        generatedGameFieldObjectsDataForShowSpawnAnimation.Clear();
        generatedGameFieldObjectsDataForShowSpawnAnimation.AddRange(data);

        ShowSpawnGameFieldObjectAnimation();
    }

    /// <summary>
	/// Generates the tutorial fill game field objects.
	/// </summary>
	public void GenerateTutorialFillGameFieldObjects() {
        fillingOnGameField = true;

        List<GameFieldObjectData> data = GameFieldTutorialManager.Instance.GetTutorialFillGameFieldObjects();

        generatedGameFieldObjectsDataForShowSpawnAnimation.Clear();
        generatedGameFieldObjectsDataForShowSpawnAnimation.AddRange(data);

        ShowSpawnGameFieldObjectAnimation();
    }

    // Show next spawned GameFieldObject
    private void ShowSpawnGameFieldObjectAnimation() {
        // Spawns refill objects one at a time: each spawn animation's callback re-enters this
        // method for the next item. When the queue is empty, every spawned arrow gets
        // InitDataCalls and fillingOnGameField is cleared. An empty queue finishes within the
        // first call.
        if (generatedGameFieldObjectsDataForShowSpawnAnimation.Count > 0) {
            // Every queued entry becomes an arrow; a bomb flag in the data is not read here.
            GameFieldArrow gameFieldObject = CreateGameFieldArrow(generatedGameFieldObjectsDataForShowSpawnAnimation[0].directionOfTravel, generatedGameFieldObjectsDataForShowSpawnAnimation[0].arrowColor);
            // InitDataInfo positions the arrow without the calls that InitDataCalls performs at
            // the end of the chain.
            gameFieldObject.InitDataInfo(generatedGameFieldObjectsDataForShowSpawnAnimation[0].position);
            spawnedGameFieldObjectsForShowSpawnAnimation.Add(gameFieldObject);
            generatedGameFieldObjectsDataForShowSpawnAnimation.RemoveAt(0);

            // The next spawn starts only once this animation has finished, so refills appear in
            // sequence.
            gameFieldObject.ShowSpawnAnimation(() => {
                ShowSpawnGameFieldObjectAnimation();
            });

            AudioController.PlaySound(eSoundClip.SpawnTip);
        } else {
            // Deferred until all spawns have shown, so no new arrow acts while others are still
            // appearing.
            spawnedGameFieldObjectsForShowSpawnAnimation.ForEach((item) => {
                item.InitDataCalls();
            });

            spawnedGameFieldObjectsForShowSpawnAnimation.Clear();

            // Cleared last, which lets ChangeGameFieldStatus move from FillingGameField to
            // MovingOnGameField once nothing is active.
            fillingOnGameField = false;
        }
    }
}
