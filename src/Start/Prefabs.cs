/*
 * Register pairs each Resources path with a factory that builds the prefab in code. Build.Prefab
 * makes the object, and Build.Add attaches its script with serialized fields given as name and
 * value pairs; the sprites, texts and colliders those fields name are created on the spot.
 * Player.Boot calls Register before the first scene loads, so each path is registered before a
 * script loads it.
 */
using UnityEngine;
using UnityEngine.UI;

// The prefabs, under the Resources paths the scripts load.
public static class Prefabs
{
    public static void Register()
    {
        Resources.RegisterPrefab("GameField/GameFieldGrid/GameFieldGridCell", () =>
        {
            GameObject cell = Build.Prefab("GameFieldGridCell");
            SpriteRenderer spriteRenderer = cell.AddComponent<SpriteRenderer>();
            // Cells start with the black-skin normal sprite. Player.Screen prints .. for it and
            // looks for other sprite name endings to print ** or ~~.
            spriteRenderer.sprite = Resources.Load<Sprite>("Textures/Field_Cell_BlackSkin_Normal");
            Build.Add<GameFieldGridCell>(cell, "spriteRenderer", spriteRenderer);
            return cell;
        });

        Resources.RegisterPrefab("GameField/GameFieldObjects/GameFieldArrow", () =>
        {
            GameObject arrow = Build.Prefab("GameFieldArrow");
            // Arrows get two sprite children, chip and arrow, both made with no texture path, plus
            // an Animation. The bomb below gets only the chip sprite.
            Build.Add<GameFieldArrow>(arrow,
                "gameFieldObjectSpriteRenderer", Build.Sprite("ChipSprite", arrow, null),
                "gameFieldArrowSpriteRenderer", Build.Sprite("ArrowSprite", arrow, null),
                "animation", arrow.AddComponent<Animation>());
            return arrow;
        });

        Resources.RegisterPrefab("GameField/GameFieldObjects/GameFieldBoosterBomb", () =>
        {
            GameObject bomb = Build.Prefab("GameFieldBoosterBomb");
            Build.Add<GameFieldBoosterBomb>(bomb,
                "gameFieldObjectSpriteRenderer", Build.Sprite("ChipSprite", bomb, null),
                "animation", bomb.AddComponent<Animation>());
            return bomb;
        });

        Resources.RegisterPrefab("GameField/ScoreAccrualsAnimation", () =>
        {
            GameObject animation = Build.Prefab("ScoreAccrualsAnimation");
            Build.Add<ScoreAccrualsAnimation>(animation,
                "scoreAccrualsText", Build.Text("ScoreAccrualsText", animation, string.Empty),
                "canvasGroup", animation.AddComponent<CanvasGroup>());
            return animation;
        });

        Resources.RegisterPrefab("GameField/BoosterBombBlowUpAnimation", () =>
        {
            GameObject animation = Build.Prefab("BoosterBombBlowUpAnimation");
            Build.Add<BoosterBombBlowUpAnimation>(animation, "spriteRenderer", Build.Sprite("RedCell", animation, null));
            return animation;
        });

        RegisterBlock<GameFieldObjectsHalfSquareBlock>("GameFieldObjectsHalfSquareBlock");
        RegisterBlock<GameFieldObjectsSingleBlock>("GameFieldObjectsSingleBlock");
    }

    private static void RegisterBlock<T>(string name) where T : GameFieldObjectsBlock, new()
    {
        // Both block kinds share this factory and differ only in script type and name. Each block
        // gets a BoxCollider and a FinalPositionContainer child.
        Resources.RegisterPrefab("GameField/GameFieldObjectsBlocks/" + name, () =>
        {
            GameObject block = Build.Prefab(name);
            Build.Add<T>(block,
                "boxCollider", block.AddComponent<BoxCollider>(),
                "gameFieldObjectsFinalPositionContainer", Build.Child("FinalPositionContainer", block));
            return block;
        });
    }
}
