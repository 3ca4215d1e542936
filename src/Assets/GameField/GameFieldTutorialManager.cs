/*
 * Runs a scripted tutorial level on the game field. It turns the tutorial object on only for
 * tutorial levels, shows a hint text with a pop-in scale animation, loops a hand pointer from the
 * first block slot to a target, and hands out fixed lists of field pieces and target cells. Every
 * content method branches on the private tutorialVersion string. All of them except the starting
 * layout also branch on GameFieldManager.Instance.LevelStep, so each result follows whatever step
 * the game manager reports at the moment of the call. DOTween tweeners are kept in fields so that
 * each new animation kills the running one first, and Init must run before the pointer methods
 * because it caches the pointer's CanvasGroup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Combines inspector-assigned UI references used per scene with static helpers for a tutorial flag
/// kept in PlayerPrefs; the static helpers need no instance and no loaded scene.
/// </summary>
public class GameFieldTutorialManager : MonoBehaviour
{
    // static
    private const string showedTutorialKey = "Showed_Tutorial";

    // variables
    [SerializeField] private Text infoPanelText;
    /// <summary>
    /// The object must carry a CanvasGroup, because Init fetches it and the show and hide methods
    /// fade that group rather than toggling the object itself.
    /// </summary>
    [SerializeField] private GameObject handPointer;
    /// <summary>
    /// Set only in Init and null before that, so calling ShowHandPointer or HideHandPointer earlier
    /// would fail on a null group.
    /// </summary>
    private CanvasGroup handPointerCanvasGroup;
    /// <summary>
    /// Holds the running pointer move tween, or null when none is tracked;
    /// HandPointerMoveToPosition kills it before starting a new pass, so only one loop is driven
    /// from here at a time.
    /// </summary>
    private Tweener handPointerMoveTweener;
    /// <summary>
    /// Fade in and fade out share this one field, so starting either kills the other and the alpha
    /// never has two tweens pulling it in opposite directions; it returns to null when a fade
    /// finishes on its own.
    /// </summary>
    private Tweener handPointerCanvasGroupTweener;
    /// <summary>
    /// Points at whichever stage of the two-stage text pop is running, grow or settle, so a single
    /// Kill stops the pop at either stage.
    /// </summary>
    private Tweener infoPanelTextTweener;

    /// <summary>
    /// Selects which of the four scripted tutorials, "A", "B", "C" or "D", every content method
    /// serves, and with "C" set here the C branches are the ones taken. A value matching none of
    /// them leaves the hint text as it was, the piece lists empty, and the drop positions empty
    /// rather than null.
    /// </summary>
    private string tutorialVersion = "C"; 

    // singleton instance
    private static GameFieldTutorialManager instance;
    /// <summary>
    /// Plain get and set around the static field. The members shown here never assign it, so it
    /// reads null until some caller sets it.
    /// </summary>
    public static GameFieldTutorialManager Instance
    {
        get { return instance; }
        set { instance = value; }
    }

    // interface methods
    public void Init()
    {
        // Decides visibility per level. On a non-tutorial level the object is deactivated, but the
        // pointer and text setup below still runs in both cases.
        if(GameFieldManager.Instance.IsTutorialLevel)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

        // GetComponent returns null when the pointer has no CanvasGroup, and the alpha assignment
        // on the next line would then throw.
        handPointerCanvasGroup = handPointer.GetComponent<CanvasGroup>();
        // The pointer starts fully transparent, so it stays invisible until ShowHandPointer raises
        // the alpha.
        handPointerCanvasGroup.alpha = 0.0f;

        // Clears any text left in the inspector, so nothing shows until ShowInfoPanel picks a hint
        // for the current step.
        infoPanelText.text = string.Empty;
    }

    /// <summary>
    /// Reports whether the flag was ever saved. PlayerPrefs.GetInt returns 0 for a missing key, so
    /// a fresh install reads false.
    /// </summary>
    public static bool IsTutorialShowed()
    {
        // Starts from true and flips only on an exact 0, so any nonzero stored value, not just 1,
        // counts as shown.
        bool result = true;
        if(PlayerPrefs.GetInt(showedTutorialKey) == 0)
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Stores 1 under the key. PlayerPrefs keeps the value in memory and writes it to disk on a
    /// normal application quit or on PlayerPrefs.Save.
    /// </summary>
    public static void SetTutorialShowed()
    {
        // Overwrites any earlier value, and repeated calls leave the same result because the value
        // written is always 1.
        PlayerPrefs.SetInt(showedTutorialKey, 1);
    }

    /// <summary>
    /// Loops the pointer toward position. Each pass jumps to the start of block slot 0, glides to
    /// the target over 1.5 seconds, then calls itself again from OnComplete. The loop runs until
    /// its tween is killed, and calling this again with a new target replaces the old loop.
    /// HideHandPointer only fades the pointer and does not stop this motion.
    /// </summary>
    public void HandPointerMoveToPosition(Vector3 position)
    {
        // Snapping back to slot 0 on every pass restarts the motion from the same spot each time;
        // without it the pointer would stay at the target after the first pass.
        handPointer.transform.position = GameFieldObjectPanel.Instance.GetGameFieldObjectsBlockStartPosition(0).ToXYVector3();

        // In DOTween, Kill without arguments does not run OnComplete, so the old loop stops here
        // instead of recursing into a second loop alongside the new one.
        if(handPointerMoveTweener != null)
        {
            handPointerMoveTweener.Kill();
        }

        // The start point and the target both go through ToXYVector3 before use. DOMove tweens
        // transform.position, so the target is treated as a world-space position.
        handPointerMoveTweener = handPointer.transform.DOMove(position.ToXYVector3(), 1.5f).OnComplete(() =>
        {
            // Cleared before the recursive call so that the guard at the top of the next pass does
            // not try to kill this tween, which has already finished.
            handPointerMoveTweener = null;
            // The recursion runs from a tween callback on a later frame, not inside the first
            // call, so the call stack does not grow with each pass.
            HandPointerMoveToPosition(position);
        });
    }

    /// <summary>
    /// Brings the pointer to full opacity, either fading over 1 second or setting it at once when
    /// onFade is false. In both cases any fade already in progress is killed first.
    /// </summary>
    public void ShowHandPointer(bool onFade = true)
    {
        // Without this kill, a half-finished HideHandPointer fade would keep pulling the alpha
        // toward 0 while this one pulls toward 1.
        if(handPointerCanvasGroupTweener != null)
        {
            handPointerCanvasGroupTweener.Kill();
        }

        if(onFade)
        {
            // The callback clears the field only when the fade ends on its own; a killed fade
            // leaves the field to be overwritten by the next assignment.
            handPointerCanvasGroupTweener = handPointerCanvasGroup.DOFade(1.0f, 1.0f).OnComplete(() =>
            {
                handPointerCanvasGroupTweener = null;
            });
        }
        else
        {
            // The fade killed above can no longer change the alpha, so this value holds until the
            // next show or hide call.
            handPointerCanvasGroup.alpha = 1.0f;
        }
    }

    /// <summary>
    /// Mirrors ShowHandPointer but ends at alpha 0. The pointer object stays active and only turns
    /// invisible, and any move loop from HandPointerMoveToPosition keeps running unless it is
    /// killed separately.
    /// </summary>
    public void HideHandPointer(bool onFade = true)
    {
        if(handPointerCanvasGroupTweener != null)
        {
            handPointerCanvasGroupTweener.Kill();
        }

        if(onFade)
        {
            // Uses the same shared field as the fade in, so a later ShowHandPointer can cancel
            // this fade partway and start from the current alpha.
            handPointerCanvasGroupTweener = handPointerCanvasGroup.DOFade(0.0f, 1.0f).OnComplete(() =>
            {
                handPointerCanvasGroupTweener = null;
            });
        }
        else
        {
            handPointerCanvasGroup.alpha = 0.0f;
        }
    }

    /// <summary>
    /// Sets the hint text for the current LevelStep of the selected version, then pops the text in.
    /// The scale jumps to 0, grows to 1.3 over 0.4 seconds, and settles back to 1.0 over 0.3
    /// seconds, 0.7 seconds in all. A step past the version's last case gets empty text and still
    /// plays the animation.
    /// </summary>
    public void ShowInfoPanel()
    {
        // Read once per call, so the hint does not change by itself when the step advances later;
        // this method must be called again for each new step.
        int levelStep = GameFieldManager.Instance.LevelStep;

        // Versions B and C carry the same four hints for steps 0 to 3, while A and D carry six
        // hints for steps 0 to 5 that differ only at steps 2 and 3.
        if(tutorialVersion == "B")
        {
            switch(levelStep)
            {
                case 0:
                    infoPanelText.text = "Drag the block to the field.";
                    break;
                case 1:
                    infoPanelText.text = "Match the same color blocks to get points.";
                    break;
                case 2:
                    infoPanelText.text = "The Chameleon chip matches any color.";
                    break;
                case 3:
                    infoPanelText.text = "The bomb destroys any pieces in a certain area.";
                    break;
                // Steps 4 and above, as well as negative steps, land here; for example, LevelStep
                // 4 in version B clears the text.
                default:
                    infoPanelText.text = string.Empty;
                    break;
            }
        }
        else if (tutorialVersion == "A")
        {
            // The six-step script adds two hints at steps 2 and 3, which moves the chameleon and
            // bomb hints to steps 4 and 5, the same steps at which the block method hands out
            // Rainbow and bomb pieces for this version.
            switch (levelStep)
            {
                case 0:
                    infoPanelText.text = "Drag the block to the field.";
                    break;
                case 1:
                    infoPanelText.text = "Match the same color blocks to get points.";
                    break;
                case 2:
                    infoPanelText.text = "The field is filling if there is no any match.";
                    break;
                case 3:
                    infoPanelText.text = "Two chips of the same color do not move.";
                    break;
                case 4:
                    infoPanelText.text = "The Chameleon chip matches any color.";
                    break;
                case 5:
                    infoPanelText.text = "The bomb destroys any pieces in a certain area.";
                    break;
                default:
                    infoPanelText.text = string.Empty;
                    break;
            }
        }
        else if (tutorialVersion == "C")
        {
            // Same four hints as version B, in the same order.
            switch (levelStep)
            {
                case 0:
                    infoPanelText.text = "Drag the block to the field.";
                    break;
                case 1:
                    infoPanelText.text = "Match the same color blocks to get points.";
                    break;
                case 2:
                    infoPanelText.text = "The Chameleon chip matches any color.";
                    break;
                case 3:
                    infoPanelText.text = "The bomb destroys any pieces in a certain area.";
                    break;
                default:
                    infoPanelText.text = string.Empty;
                    break;
            }
        }
        else if (tutorialVersion == "D")
        {
            // Like version A except at steps 2 and 3, where D shows different hints; steps 0, 1, 4
            // and 5 match A word for word.
            switch (levelStep)
            {
                case 0:
                    infoPanelText.text = "Drag the block to the field.";
                    break;
                case 1:
                    infoPanelText.text = "Match the same color blocks to get points.";
                    break;
                case 2:
                    infoPanelText.text = "Two chips of the same color do not move.";
                    break;
                case 3:
                    infoPanelText.text = "Make more matches get more points.";
                    break;
                case 4:
                    infoPanelText.text = "The Chameleon chip matches any color.";
                    break;
                case 5:
                    infoPanelText.text = "The bomb destroys any pieces in a certain area.";
                    break;
                default:
                    infoPanelText.text = string.Empty;
                    break;
            }
        }

        // Killing first stops an earlier pop from finishing over the new one. The killed stage's
        // OnComplete does not fire, so a stale settle stage never starts afterwards.
        if (infoPanelTextTweener != null)
        {
            infoPanelTextTweener.Kill();
        }

        // Resetting to zero makes every pop start from nothing, even if an earlier pop was cut off
        // at some other scale.
        infoPanelText.gameObject.transform.localScale = Vector3.zero;
        // DOScale with a single float scales all three axes equally, and this first stage
        // deliberately overshoots to 1.3 before settling.
        infoPanelTextTweener = infoPanelText.gameObject.transform.DOScale(1.3f, 0.4f).OnComplete(() =>
        {
            // The field is switched to the settle tween, so a Kill issued during the second stage
            // still reaches a live tween.
            infoPanelTextTweener = infoPanelText.gameObject.transform.DOScale(1.0f, 0.3f).OnComplete(() =>
            {
                // Null means no pop is running and the text rests at scale 1.
                infoPanelTextTweener = null;
            });
        });
    }

    /// <summary>
    /// Stops any pop in progress and blanks the text. The scale is left wherever the tween stopped,
    /// which can be below 1 when this runs mid-pop; the next ShowInfoPanel resets it to 0 before
    /// animating.
    /// </summary>
    public void HideInfoPanel()
    {
        if (infoPanelTextTweener != null)
        {
            infoPanelTextTweener.Kill();
        }
        // Nulled here unconditionally, because Kill does not trigger the OnComplete that would
        // otherwise clear the field.
        infoPanelTextTweener = null;

        // Only the text is emptied and the object is not hidden, so the panel stays active and
        // ready for the next ShowInfoPanel.
        infoPanelText.text = string.Empty;
    }

    /// <summary>
    /// Builds the fixed starting layout of pieces for the selected version. Unlike the other list
    /// methods it ignores LevelStep, so every call returns the same layout. Each call constructs
    /// new objects in a new list, so changes a caller makes to one result do not carry into the
    /// next. An unknown version yields an empty list.
    /// </summary>
    public List<GameFieldObjectData> GetTutorialGameFieldObjects()
    {
        List<GameFieldObjectData> listOfGameFieldObjectData = new List<GameFieldObjectData>();

        // Version B places 21 pieces with both coordinates in 0 to 9. Every layout entry in all
        // versions passes false as its last argument; true appears only at the bomb step of the
        // block method.
        if(tutorialVersion == "B")
        {
            GameFieldObjectData data0_9 = new GameFieldObjectData(new Point(0, 9), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color1, false);
            listOfGameFieldObjectData.Add(data0_9);
            GameFieldObjectData data1_9 = new GameFieldObjectData(new Point(1, 9), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color5, false);
            listOfGameFieldObjectData.Add(data1_9);
            GameFieldObjectData data4_9 = new GameFieldObjectData(new Point(4, 9), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color4, false);
            listOfGameFieldObjectData.Add(data4_9);
            GameFieldObjectData data6_9 = new GameFieldObjectData(new Point(6, 9), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color4, false);
            listOfGameFieldObjectData.Add(data6_9);
            GameFieldObjectData data7_9 = new GameFieldObjectData(new Point(7, 9), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color2, false);
            listOfGameFieldObjectData.Add(data7_9);
            GameFieldObjectData data8_9 = new GameFieldObjectData(new Point(8, 9), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color1, false);
            listOfGameFieldObjectData.Add(data8_9);
            GameFieldObjectData data9_9 = new GameFieldObjectData(new Point(9, 9), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color5, false);
            listOfGameFieldObjectData.Add(data9_9);
            GameFieldObjectData data0_7 = new GameFieldObjectData(new Point(0, 7), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color5, false);
            listOfGameFieldObjectData.Add(data0_7);
            GameFieldObjectData data1_7 = new GameFieldObjectData(new Point(1, 7), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
            listOfGameFieldObjectData.Add(data1_7);
            GameFieldObjectData data9_7 = new GameFieldObjectData(new Point(9, 7), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color2, false);
            listOfGameFieldObjectData.Add(data9_7);
            GameFieldObjectData data0_5 = new GameFieldObjectData(new Point(0, 5), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
            listOfGameFieldObjectData.Add(data0_5);
            GameFieldObjectData data1_5 = new GameFieldObjectData(new Point(1, 5), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
            listOfGameFieldObjectData.Add(data1_5);
            GameFieldObjectData data8_5 = new GameFieldObjectData(new Point(8, 5), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color2, false);
            listOfGameFieldObjectData.Add(data8_5);
            GameFieldObjectData data9_5 = new GameFieldObjectData(new Point(9, 5), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color2, false);
            listOfGameFieldObjectData.Add(data9_5);
            GameFieldObjectData data0_4 = new GameFieldObjectData(new Point(0, 4), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color1, false);
            listOfGameFieldObjectData.Add(data0_4);
            GameFieldObjectData data9_3 = new GameFieldObjectData(new Point(9, 3), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color5, false);
            listOfGameFieldObjectData.Add(data9_3);
            GameFieldObjectData data0_1 = new GameFieldObjectData(new Point(0, 1), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
            listOfGameFieldObjectData.Add(data0_1);
            GameFieldObjectData data0_0 = new GameFieldObjectData(new Point(0, 0), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color3, false);
            listOfGameFieldObjectData.Add(data0_0);
            GameFieldObjectData data3_0 = new GameFieldObjectData(new Point(3, 0), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color1, false);
            listOfGameFieldObjectData.Add(data3_0);
            GameFieldObjectData data5_0 = new GameFieldObjectData(new Point(5, 0), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color1, false);
            listOfGameFieldObjectData.Add(data5_0);
            GameFieldObjectData data9_0 = new GameFieldObjectData(new Point(9, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color4, false);
            listOfGameFieldObjectData.Add(data9_0);
        }
        else if (tutorialVersion == "A")
        {
            // Version A places 16 pieces within 0 to 9, and its first nine entries are identical
            // to B's, including direction and colour.
            GameFieldObjectData data0_9 = new GameFieldObjectData(new Point(0, 9), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color1, false);
            listOfGameFieldObjectData.Add(data0_9);
            GameFieldObjectData data1_9 = new GameFieldObjectData(new Point(1, 9), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color5, false);
            listOfGameFieldObjectData.Add(data1_9);
            GameFieldObjectData data4_9 = new GameFieldObjectData(new Point(4, 9), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color4, false);
            listOfGameFieldObjectData.Add(data4_9);
            GameFieldObjectData data6_9 = new GameFieldObjectData(new Point(6, 9), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color4, false);
            listOfGameFieldObjectData.Add(data6_9);
            GameFieldObjectData data7_9 = new GameFieldObjectData(new Point(7, 9), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color2, false);
            listOfGameFieldObjectData.Add(data7_9);
            GameFieldObjectData data8_9 = new GameFieldObjectData(new Point(8, 9), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color1, false);
            listOfGameFieldObjectData.Add(data8_9);
            GameFieldObjectData data9_9 = new GameFieldObjectData(new Point(9, 9), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color5, false);
            listOfGameFieldObjectData.Add(data9_9);
            GameFieldObjectData data0_7 = new GameFieldObjectData(new Point(0, 7), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color5, false);
            listOfGameFieldObjectData.Add(data0_7);
            GameFieldObjectData data1_7 = new GameFieldObjectData(new Point(1, 7), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
            listOfGameFieldObjectData.Add(data1_7);
            GameFieldObjectData data0_6 = new GameFieldObjectData(new Point(0, 6), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
            listOfGameFieldObjectData.Add(data0_6);
            GameFieldObjectData data9_6 = new GameFieldObjectData(new Point(9, 6), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color2, false);
            listOfGameFieldObjectData.Add(data9_6);
            GameFieldObjectData data0_4 = new GameFieldObjectData(new Point(0, 4), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
            listOfGameFieldObjectData.Add(data0_4);
            GameFieldObjectData data9_4 = new GameFieldObjectData(new Point(9, 4), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color2, false);
            listOfGameFieldObjectData.Add(data9_4);
            GameFieldObjectData data3_0 = new GameFieldObjectData(new Point(3, 0), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color1, false);
            listOfGameFieldObjectData.Add(data3_0);
            GameFieldObjectData data5_0 = new GameFieldObjectData(new Point(5, 0), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color1, false);
            listOfGameFieldObjectData.Add(data5_0);
            GameFieldObjectData data9_0 = new GameFieldObjectData(new Point(9, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color4, false);
            listOfGameFieldObjectData.Add(data9_0);
        }
        else if (tutorialVersion == "C")
        {
            // Version C places 20 pieces with no coordinate above 8, while the other three
            // versions reach 9.
            GameFieldObjectData data0_8 = new GameFieldObjectData(new Point(0, 8), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color1, false);
            listOfGameFieldObjectData.Add(data0_8);
            GameFieldObjectData data1_8 = new GameFieldObjectData(new Point(1, 8), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color5, false);
            listOfGameFieldObjectData.Add(data1_8);
            GameFieldObjectData data3_8 = new GameFieldObjectData(new Point(3, 8), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color4, false);
            listOfGameFieldObjectData.Add(data3_8);
            GameFieldObjectData data5_8 = new GameFieldObjectData(new Point(5, 8), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color4, false);
            listOfGameFieldObjectData.Add(data5_8);
            GameFieldObjectData data6_8 = new GameFieldObjectData(new Point(6, 8), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color2, false);
            listOfGameFieldObjectData.Add(data6_8);
            GameFieldObjectData data7_8 = new GameFieldObjectData(new Point(7, 8), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color1, false);
            listOfGameFieldObjectData.Add(data7_8);
            GameFieldObjectData data8_8 = new GameFieldObjectData(new Point(8, 8), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color5, false);
            listOfGameFieldObjectData.Add(data8_8);
            GameFieldObjectData data0_6 = new GameFieldObjectData(new Point(0, 6), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color5, false);
            listOfGameFieldObjectData.Add(data0_6);
            GameFieldObjectData data1_6 = new GameFieldObjectData(new Point(1, 6), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
            listOfGameFieldObjectData.Add(data1_6);
            GameFieldObjectData data8_6 = new GameFieldObjectData(new Point(8, 6), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color2, false);
            listOfGameFieldObjectData.Add(data8_6);
            GameFieldObjectData data0_4 = new GameFieldObjectData(new Point(0, 4), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
            listOfGameFieldObjectData.Add(data0_4);
            GameFieldObjectData data1_4 = new GameFieldObjectData(new Point(1, 4), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
            listOfGameFieldObjectData.Add(data1_4);
            GameFieldObjectData data7_4 = new GameFieldObjectData(new Point(7, 4), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color2, false);
            listOfGameFieldObjectData.Add(data7_4);
            GameFieldObjectData data8_4 = new GameFieldObjectData(new Point(8, 4), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color2, false);
            listOfGameFieldObjectData.Add(data8_4);
            GameFieldObjectData data0_3 = new GameFieldObjectData(new Point(0, 3), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color1, false);
            listOfGameFieldObjectData.Add(data0_3);
            GameFieldObjectData data8_3 = new GameFieldObjectData(new Point(8, 3), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color5, false);
            listOfGameFieldObjectData.Add(data8_3);
            GameFieldObjectData data0_1 = new GameFieldObjectData(new Point(0, 1), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
            listOfGameFieldObjectData.Add(data0_1);
            GameFieldObjectData data0_0 = new GameFieldObjectData(new Point(0, 0), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color3, false);
            listOfGameFieldObjectData.Add(data0_0);
            GameFieldObjectData data3_0 = new GameFieldObjectData(new Point(3, 0), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color1, false);
            listOfGameFieldObjectData.Add(data3_0);
            GameFieldObjectData data8_0 = new GameFieldObjectData(new Point(8, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color4, false);
            listOfGameFieldObjectData.Add(data8_0);
        }
        else if (tutorialVersion == "D")
        {
            // Version D places 13 pieces, the sparsest layout: it equals version A without the
            // pieces at (4, 9), (3, 0) and (9, 0).
            GameFieldObjectData data0_9 = new GameFieldObjectData(new Point(0, 9), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color1, false);
            listOfGameFieldObjectData.Add(data0_9);
            GameFieldObjectData data1_9 = new GameFieldObjectData(new Point(1, 9), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color5, false);
            listOfGameFieldObjectData.Add(data1_9);
            GameFieldObjectData data6_9 = new GameFieldObjectData(new Point(6, 9), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color4, false);
            listOfGameFieldObjectData.Add(data6_9);
            GameFieldObjectData data7_9 = new GameFieldObjectData(new Point(7, 9), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color2, false);
            listOfGameFieldObjectData.Add(data7_9);
            GameFieldObjectData data8_9 = new GameFieldObjectData(new Point(8, 9), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color1, false);
            listOfGameFieldObjectData.Add(data8_9);
            GameFieldObjectData data9_9 = new GameFieldObjectData(new Point(9, 9), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color5, false);
            listOfGameFieldObjectData.Add(data9_9);
            GameFieldObjectData data0_7 = new GameFieldObjectData(new Point(0, 7), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color5, false);
            listOfGameFieldObjectData.Add(data0_7);
            GameFieldObjectData data1_7 = new GameFieldObjectData(new Point(1, 7), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
            listOfGameFieldObjectData.Add(data1_7);
            GameFieldObjectData data0_6 = new GameFieldObjectData(new Point(0, 6), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
            listOfGameFieldObjectData.Add(data0_6);
            GameFieldObjectData data9_6 = new GameFieldObjectData(new Point(9, 6), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color2, false);
            listOfGameFieldObjectData.Add(data9_6);
            GameFieldObjectData data0_4 = new GameFieldObjectData(new Point(0, 4), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
            listOfGameFieldObjectData.Add(data0_4);
            GameFieldObjectData data9_4 = new GameFieldObjectData(new Point(9, 4), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color2, false);
            listOfGameFieldObjectData.Add(data9_4);
            GameFieldObjectData data5_0 = new GameFieldObjectData(new Point(5, 0), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color1, false);
            listOfGameFieldObjectData.Add(data5_0);
        }

        // Entries come back in the order they were added, which in every version runs from the
        // largest second coordinate down to 0.
        return listOfGameFieldObjectData;
    }

    /// <summary>
    /// Returns the pair of pieces offered for the current LevelStep. Every covered step of every
    /// version yields exactly two entries, at (-1, 0) and (1, 0), and only direction, colour and
    /// the last flag vary. A step past the version's last case returns an empty list, not null.
    /// </summary>
    public List<GameFieldObjectData> GetTutorialGameFieldObjectsBlock()
    {
        List<GameFieldObjectData> listOfGameFieldObjectData = new List<GameFieldObjectData>();
        // The step numbering here must stay in line with ShowInfoPanel,
        // GetTutorialGameFieldObjectsBlockDropPosition and GetTutorialFillGameFieldObjects,
        // because each of them reads the same LevelStep and switches on it separately.
        int levelStep = GameFieldManager.Instance.LevelStep;

        if (tutorialVersion == "B")
        {
            switch(levelStep)
            {
                // Step 0 is the same pair in all four versions: a Left Color3 piece and a Right
                // Color2 piece.
                case 0:
                    GameFieldObjectData data_1_0 = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
                    listOfGameFieldObjectData.Add(data_1_0);
                    GameFieldObjectData data1_0 = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color2, false);
                    listOfGameFieldObjectData.Add(data1_0);
                    break;
                case 1:
                    GameFieldObjectData data_1_0_copy = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color1, false);
                    listOfGameFieldObjectData.Add(data_1_0_copy);
                    GameFieldObjectData data1_0_copy = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data1_0_copy);
                    break;
                case 2:
                    GameFieldObjectData data_1_0_chameleon = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Rainbow, false);
                    listOfGameFieldObjectData.Add(data_1_0_chameleon);
                    GameFieldObjectData data1_0_chameleon = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Rainbow, false);
                    listOfGameFieldObjectData.Add(data1_0_chameleon);
                    break;
                case 3:
                    // The bomb step repeats the Rainbow pair with true as the last argument; in
                    // every version this is the only step that passes true.
                    GameFieldObjectData data_1_0_bomb = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Rainbow, true);
                    listOfGameFieldObjectData.Add(data_1_0_bomb);
                    GameFieldObjectData data1_0_bomb = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Rainbow, true);
                    listOfGameFieldObjectData.Add(data1_0_bomb);
                    break;
                // Any other step, including a negative one, leaves the list empty.
                default:
                    break;
            }
        }
        else if (tutorialVersion == "A")
        {
            // In version A, steps 2 and 3 offer the same Left Color3 and Right Color5 pair; only
            // the drop targets differ, row 2 versus row 3.
            switch (levelStep)
            {
                case 0:
                    GameFieldObjectData data_1_0 = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
                    listOfGameFieldObjectData.Add(data_1_0);
                    GameFieldObjectData data1_0 = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color2, false);
                    listOfGameFieldObjectData.Add(data1_0);
                    break;
                case 1:
                    GameFieldObjectData data_1_0_copy = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color1, false);
                    listOfGameFieldObjectData.Add(data_1_0_copy);
                    GameFieldObjectData data1_0_copy = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data1_0_copy);
                    break;
                case 2:
                    GameFieldObjectData data_1_0_copy2 = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
                    listOfGameFieldObjectData.Add(data_1_0_copy2);
                    GameFieldObjectData data1_0_copy2 = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color5, false);
                    listOfGameFieldObjectData.Add(data1_0_copy2);
                    break;
                case 3:
                    GameFieldObjectData data_1_0__copy2 = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
                    listOfGameFieldObjectData.Add(data_1_0__copy2);
                    GameFieldObjectData data1_0_copy2_ = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color5, false);
                    listOfGameFieldObjectData.Add(data1_0_copy2_);
                    break;
                case 4:
                    GameFieldObjectData data_1_0_chameleon = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Rainbow, false);
                    listOfGameFieldObjectData.Add(data_1_0_chameleon);
                    GameFieldObjectData data1_0_chameleon = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Rainbow, false);
                    listOfGameFieldObjectData.Add(data1_0_chameleon);
                    break;
                case 5:
                    GameFieldObjectData data_1_0_bomb = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Rainbow, true);
                    listOfGameFieldObjectData.Add(data_1_0_bomb);
                    GameFieldObjectData data1_0_bomb = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Rainbow, true);
                    listOfGameFieldObjectData.Add(data1_0_bomb);
                    break;
                default:
                    break;
            }
        }
        else if (tutorialVersion == "C")
        {
            // Same pieces step for step as version B.
            switch (levelStep)
            {
                case 0:
                    GameFieldObjectData data_1_0 = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
                    listOfGameFieldObjectData.Add(data_1_0);
                    GameFieldObjectData data1_0 = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color2, false);
                    listOfGameFieldObjectData.Add(data1_0);
                    break;
                case 1:
                    GameFieldObjectData data_1_0_copy = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color1, false);
                    listOfGameFieldObjectData.Add(data_1_0_copy);
                    GameFieldObjectData data1_0_copy = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data1_0_copy);
                    break;
                case 2:
                    GameFieldObjectData data_1_0_chameleon = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Rainbow, false);
                    listOfGameFieldObjectData.Add(data_1_0_chameleon);
                    GameFieldObjectData data1_0_chameleon = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Rainbow, false);
                    listOfGameFieldObjectData.Add(data1_0_chameleon);
                    break;
                case 3:
                    GameFieldObjectData data_1_0_bomb = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Rainbow, true);
                    listOfGameFieldObjectData.Add(data_1_0_bomb);
                    GameFieldObjectData data1_0_bomb = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Rainbow, true);
                    listOfGameFieldObjectData.Add(data1_0_bomb);
                    break;
                default:
                    break;
            }
        }
        else if (tutorialVersion == "D")
        {
            // D offers the same pieces as A at every step and the same drop targets. The two
            // differ only in starting layout, the hints at steps 2 and 3, and the fill pieces at
            // steps 1, 2 and 5.
            switch (levelStep)
            {
                case 0:
                    GameFieldObjectData data_1_0 = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
                    listOfGameFieldObjectData.Add(data_1_0);
                    GameFieldObjectData data1_0 = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color2, false);
                    listOfGameFieldObjectData.Add(data1_0);
                    break;
                case 1:
                    GameFieldObjectData data_1_0_copy = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color1, false);
                    listOfGameFieldObjectData.Add(data_1_0_copy);
                    GameFieldObjectData data1_0_copy = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data1_0_copy);
                    break;
                case 2:
                    GameFieldObjectData data_1_0_copy2 = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
                    listOfGameFieldObjectData.Add(data_1_0_copy2);
                    GameFieldObjectData data1_0_copy2 = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color5, false);
                    listOfGameFieldObjectData.Add(data1_0_copy2);
                    break;
                case 3:
                    GameFieldObjectData data_1_0_copy2_ = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
                    listOfGameFieldObjectData.Add(data_1_0_copy2_);
                    GameFieldObjectData data1_0_copy2_copy = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color5, false);
                    listOfGameFieldObjectData.Add(data1_0_copy2_copy);
                    break;
                case 4:
                    GameFieldObjectData data_1_0_chameleon = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Rainbow, false);
                    listOfGameFieldObjectData.Add(data_1_0_chameleon);
                    GameFieldObjectData data1_0_chameleon = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Rainbow, false);
                    listOfGameFieldObjectData.Add(data1_0_chameleon);
                    break;
                case 5:
                    GameFieldObjectData data_1_0_bomb = new GameFieldObjectData(new Point(-1, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Rainbow, true);
                    listOfGameFieldObjectData.Add(data_1_0_bomb);
                    GameFieldObjectData data1_0_bomb = new GameFieldObjectData(new Point(1, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Rainbow, true);
                    listOfGameFieldObjectData.Add(data1_0_bomb);
                    break;
                default:
                    break;
            }
        }

        // An empty list here means either an uncovered step or an unknown version; a caller cannot
        // tell these two cases apart from the result.
        return listOfGameFieldObjectData;
    }

    /// <summary>
    /// Returns two target cells for the current LevelStep, the same count as the pieces from
    /// GetTutorialGameFieldObjectsBlock. Unlike that method, a step past the version's last case
    /// returns null, so callers must check for null. A version matching no branch returns an empty
    /// list instead.
    /// </summary>
    public List<Point> GetTutorialGameFieldObjectsBlockDropPosition()
    {
        List<Point> listOfDropPosition = new List<Point>();
        int levelStep = GameFieldManager.Instance.LevelStep;

        if (tutorialVersion == "B")
        {
            switch(levelStep)
            {
                case 0:
                    // Every pair lies on one row with neighbouring first coordinates: 4 and 5
                    // everywhere except version C at step 1, which uses 3 and 4.
                    listOfDropPosition.Add(new Point(4, 5));
                    listOfDropPosition.Add(new Point(5, 5));
                    break;
                case 1:
                    listOfDropPosition.Add(new Point(4, 5));
                    listOfDropPosition.Add(new Point(5, 5));
                    break;
                case 2:
                    listOfDropPosition.Add(new Point(4, 2));
                    listOfDropPosition.Add(new Point(5, 2));
                    break;
                case 3:
                    listOfDropPosition.Add(new Point(4, 8));
                    listOfDropPosition.Add(new Point(5, 8));
                    break;
                default:
                    // Replacing the list with null marks a step outside the script; for example,
                    // LevelStep 4 in version B returns null.
                    listOfDropPosition = null;
                    break;
            }
        }
        else if (tutorialVersion == "A")
        {
            switch (levelStep)
            {
                case 0:
                    listOfDropPosition.Add(new Point(4, 5));
                    listOfDropPosition.Add(new Point(5, 5));
                    break;
                case 1:
                    listOfDropPosition.Add(new Point(4, 5));
                    listOfDropPosition.Add(new Point(5, 5));
                    break;
                case 2:
                    listOfDropPosition.Add(new Point(4, 2));
                    listOfDropPosition.Add(new Point(5, 2));
                    break;
                case 3:
                    listOfDropPosition.Add(new Point(4, 3));
                    listOfDropPosition.Add(new Point(5, 3));
                    break;
                case 4:
                    listOfDropPosition.Add(new Point(4, 1));
                    listOfDropPosition.Add(new Point(5, 1));
                    break;
                case 5:
                    listOfDropPosition.Add(new Point(4, 8));
                    listOfDropPosition.Add(new Point(5, 8));
                    break;
                default:
                    listOfDropPosition = null;
                    break;
            }
        }
        else if (tutorialVersion == "C")
        {
            switch (levelStep)
            {
                case 0:
                    listOfDropPosition.Add(new Point(4, 5));
                    listOfDropPosition.Add(new Point(5, 5));
                    break;
                case 1:
                    // This target sits one column to the left of step 1 in the other versions, and
                    // C's step 1 fill pieces also use column 3, at (3, 4) and (3, 5).
                    listOfDropPosition.Add(new Point(3, 5));
                    listOfDropPosition.Add(new Point(4, 5));
                    break;
                case 2:
                    listOfDropPosition.Add(new Point(4, 2));
                    listOfDropPosition.Add(new Point(5, 2));
                    break;
                case 3:
                    listOfDropPosition.Add(new Point(4, 7));
                    listOfDropPosition.Add(new Point(5, 7));
                    break;
                default:
                    listOfDropPosition = null;
                    break;
            }
        }
        else if (tutorialVersion == "D")
        {
            switch (levelStep)
            {
                case 0:
                    listOfDropPosition.Add(new Point(4, 5));
                    listOfDropPosition.Add(new Point(5, 5));
                    break;
                case 1:
                    listOfDropPosition.Add(new Point(4, 5));
                    listOfDropPosition.Add(new Point(5, 5));
                    break;
                case 2:
                    listOfDropPosition.Add(new Point(4, 2));
                    listOfDropPosition.Add(new Point(5, 2));
                    break;
                case 3:
                    listOfDropPosition.Add(new Point(4, 3));
                    listOfDropPosition.Add(new Point(5, 3));
                    break;
                case 4:
                    listOfDropPosition.Add(new Point(4, 1));
                    listOfDropPosition.Add(new Point(5, 1));
                    break;
                case 5:
                    listOfDropPosition.Add(new Point(4, 8));
                    listOfDropPosition.Add(new Point(5, 8));
                    break;
                default:
                    listOfDropPosition = null;
                    break;
            }
        }

        // The result is the filled pair, null for a step the version does not script, or an empty
        // list when the version matches no branch.
        return listOfDropPosition;
    }

    /// <summary>
    /// Returns extra pieces for the current LevelStep, three for each covered step. No version has
    /// a case for step 0, and version A covers only steps 3 and 4. All uncovered steps return an
    /// empty list, never null.
    /// </summary>
    public List<GameFieldObjectData> GetTutorialFillGameFieldObjects()
    {
        List<GameFieldObjectData> listOfGameFieldObjectData = new List<GameFieldObjectData>();
        // Read at call time, like the other step-based methods, so the result depends on the step
        // the game manager reports right now.
        int levelStep = GameFieldManager.Instance.LevelStep;

        if (tutorialVersion == "B")
        {
            // Version B covers steps 1 to 3.
            switch(levelStep)
            {
                // Step 1 places a piece at (4, 5), which is also one of B's two drop targets for
                // this step.
                case 1:
                    GameFieldObjectData data3_5 = new GameFieldObjectData(new Point(3, 5), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color1, false);
                    listOfGameFieldObjectData.Add(data3_5);
                    GameFieldObjectData data4_5 = new GameFieldObjectData(new Point(4, 5), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data4_5);
                    GameFieldObjectData data4_4 = new GameFieldObjectData(new Point(4, 4), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color5, false);
                    listOfGameFieldObjectData.Add(data4_4);
                    break;
                case 2:
                    GameFieldObjectData data4_8 = new GameFieldObjectData(new Point(4, 8), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color5, false);
                    listOfGameFieldObjectData.Add(data4_8);
                    GameFieldObjectData data3_3 = new GameFieldObjectData(new Point(3, 3), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color1, false);
                    listOfGameFieldObjectData.Add(data3_3);
                    GameFieldObjectData data5_1 = new GameFieldObjectData(new Point(5, 1), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data5_1);
                    break;
                case 3:
                    GameFieldObjectData data5_8 = new GameFieldObjectData(new Point(5, 8), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data5_8);
                    GameFieldObjectData data4_7 = new GameFieldObjectData(new Point(4, 7), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data4_7);
                    GameFieldObjectData data2_2 = new GameFieldObjectData(new Point(2, 2), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color5, false);
                    listOfGameFieldObjectData.Add(data2_2);
                    break;
                default:
                    break;
            }
        }
        else if (tutorialVersion == "A")
        {
            // Version A's steps 3 and 4 use exactly the same three pieces as D's steps 3 and 4.
            switch (levelStep)
            {
                case 3:
                    GameFieldObjectData data4_8 = new GameFieldObjectData(new Point(4, 8), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data4_8);
                    GameFieldObjectData data5_8 = new GameFieldObjectData(new Point(5, 8), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data5_8);
                    GameFieldObjectData data2_2 = new GameFieldObjectData(new Point(2, 2), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color5, false);
                    listOfGameFieldObjectData.Add(data2_2);
                    break;
                case 4:
                    GameFieldObjectData data0_1 = new GameFieldObjectData(new Point(0, 1), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color2, false);
                    listOfGameFieldObjectData.Add(data0_1);
                    GameFieldObjectData data3_0 = new GameFieldObjectData(new Point(3, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color2, false);
                    listOfGameFieldObjectData.Add(data3_0);
                    GameFieldObjectData data5_0 = new GameFieldObjectData(new Point(5, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data5_0);
                    break;
                default:
                    break;
            }
        }
        else if (tutorialVersion == "C")
        {
            // Version C covers steps 1 to 3, like B, and its positions stay within 0 to 8, as in
            // its starting layout.
            switch (levelStep)
            {
                case 1:
                    GameFieldObjectData data3_4 = new GameFieldObjectData(new Point(3, 4), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color1, false);
                    listOfGameFieldObjectData.Add(data3_4);
                    GameFieldObjectData data3_5 = new GameFieldObjectData(new Point(3, 5), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data3_5);
                    GameFieldObjectData data4_4 = new GameFieldObjectData(new Point(4, 4), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color5, false);
                    listOfGameFieldObjectData.Add(data4_4);
                    break;
                case 2:
                    GameFieldObjectData data4_6 = new GameFieldObjectData(new Point(4, 6), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color5, false);
                    listOfGameFieldObjectData.Add(data4_6);
                    GameFieldObjectData data3_3 = new GameFieldObjectData(new Point(3, 3), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color1, false);
                    listOfGameFieldObjectData.Add(data3_3);
                    GameFieldObjectData data5_1 = new GameFieldObjectData(new Point(5, 1), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data5_1);
                    break;
                case 3:
                    GameFieldObjectData data4_7 = new GameFieldObjectData(new Point(4, 7), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data4_7);
                    GameFieldObjectData data5_7 = new GameFieldObjectData(new Point(5, 7), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data5_7);
                    GameFieldObjectData data2_2 = new GameFieldObjectData(new Point(2, 2), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color5, false);
                    listOfGameFieldObjectData.Add(data2_2);
                    break;
                default:
                    break;
            }
        }
        else if (tutorialVersion == "D")
        {
            switch (levelStep)
            {
                // Version D covers steps 1 to 5, the most of any version.
                case 1:
                    GameFieldObjectData data3_5 = new GameFieldObjectData(new Point(3, 5), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color1, false);
                    listOfGameFieldObjectData.Add(data3_5);
                    GameFieldObjectData data4_5 = new GameFieldObjectData(new Point(4, 5), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data4_5);
                    GameFieldObjectData data6_0 = new GameFieldObjectData(new Point(6, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data6_0);
                    break;
                case 2:
                    GameFieldObjectData data4_7 = new GameFieldObjectData(new Point(4, 7), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color2, false);
                    listOfGameFieldObjectData.Add(data4_7);
                    GameFieldObjectData data4_3 = new GameFieldObjectData(new Point(4, 3), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color3, false);
                    listOfGameFieldObjectData.Add(data4_3);
                    GameFieldObjectData data5_3 = new GameFieldObjectData(new Point(5, 3), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color5, false);
                    listOfGameFieldObjectData.Add(data5_3);
                    break;
                case 3:
                    GameFieldObjectData data4_8 = new GameFieldObjectData(new Point(4, 8), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data4_8);
                    GameFieldObjectData data5_8 = new GameFieldObjectData(new Point(5, 8), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data5_8);
                    GameFieldObjectData data2_2 = new GameFieldObjectData(new Point(2, 2), GameFieldObjectDirectionOfMoving.Up, ArrowColor.Color5, false);
                    listOfGameFieldObjectData.Add(data2_2);
                    break;
                case 4:
                    GameFieldObjectData data0_1 = new GameFieldObjectData(new Point(0, 1), GameFieldObjectDirectionOfMoving.Down, ArrowColor.Color2, false);
                    listOfGameFieldObjectData.Add(data0_1);
                    GameFieldObjectData data3_0 = new GameFieldObjectData(new Point(3, 0), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color2, false);
                    listOfGameFieldObjectData.Add(data3_0);
                    GameFieldObjectData data5_0 = new GameFieldObjectData(new Point(5, 0), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data5_0);
                    break;
                // Step 5 is the bomb step in D. These three pieces all lie on row 7, while that
                // step's drop targets are on row 8.
                case 5:
                    GameFieldObjectData data3_7 = new GameFieldObjectData(new Point(3, 7), GameFieldObjectDirectionOfMoving.Left, ArrowColor.Color2, false);
                    listOfGameFieldObjectData.Add(data3_7);
                    GameFieldObjectData data4_7_copy = new GameFieldObjectData(new Point(4, 7), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color2, false);
                    listOfGameFieldObjectData.Add(data4_7_copy);
                    GameFieldObjectData data6_7 = new GameFieldObjectData(new Point(6, 7), GameFieldObjectDirectionOfMoving.Right, ArrowColor.Color4, false);
                    listOfGameFieldObjectData.Add(data6_7);
                    break;
                default:
                    break;
            }
        }

        // A new list is returned on every call, and no field of this class is changed.
        return listOfGameFieldObjectData;
    }
}
