/*
 * Shows the current and best scores on the game field and recolours their labels to match the
 * active skin. Init hides the panel on tutorial levels, shows zero as the current score, loads the
 * best score from PlayerProfile and applies the saved skin. UpdateCurrentPlayerScore later copies
 * PlayerProfile.PlayerScore into the current label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFieldScorePanel : MonoBehaviour_ChangeSkin
{
	[SerializeField] private Text currentScoreText;
	[SerializeField] private Text currentScoreValueText;

	[SerializeField] private Text bestScoreText;
	[SerializeField] private Text bestScoreValueText;

	public static GameFieldScorePanel Instance { get { return instance; } set { instance = value; } }
	static GameFieldScorePanel instance;

	public void Init()
	{
		if (GameFieldManager.Instance.IsTutorialLevel)
		{
			// Init keeps running after deactivation, so the hidden labels are still filled and
			// coloured.
			gameObject.SetActive(false);
		}

		SetCurrentScoreValue(0);
		SetBestScoreValue(PlayerProfile.BestPlayerScore);

		// This override never reads transitionTime, so the -1 has no effect here.
		ChangeSkin(PlayerProfile.GameSkinType, -1f);
	}

	public void UpdateCurrentPlayerScore()
	{
		SetCurrentScoreValue(PlayerProfile.PlayerScore);
	}

	public void SetCurrentScoreValue(int value)
	{
		currentScoreValueText.text = value.ToString();
	}

	public void SetBestScoreValue(int value)
	{
		bestScoreValueText.text = value.ToString();
	}

	public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
	{
		Color currentColor, bestColor;

		switch (skinType)
		{
			case eGameSkinType.BlackSkin:
				ColorUtility.TryParseHtmlString("#DBDFDFFF", out currentColor);
				ColorUtility.TryParseHtmlString("#B6C5DAFF", out bestColor);
				break;

			case eGameSkinType.WhiteSkin:
				ColorUtility.TryParseHtmlString("#656565FF", out currentColor);
				ColorUtility.TryParseHtmlString("#5374A1FF", out bestColor);
				break;


			// Any other skin sets both label pairs to white.
			default:
				currentColor = Color.white;
				bestColor = Color.white;
				break;
		}

		// Each score's title and value label share one colour.
		currentScoreText.color = currentColor;
		currentScoreValueText.color = currentColor;

		bestScoreText.color = bestColor;
		bestScoreValueText.color = bestColor;
	}
}
