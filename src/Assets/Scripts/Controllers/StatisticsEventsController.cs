/// <summary>
/// Turns game milestones into named analytics events sent through FacebookController.SendAnalytics:
/// a level start, a level step with its count, a new best score, the finished tutorial and a visit
/// streak of three or five days, with any number passed as a string parameter.
/// </summary>
public static class StatisticsEventsController
{
    public static void SendStartLevel()
    {
        FacebookController.SendAnalytics("start_level");
    }

    public static void SendLevelStep(int levelStep)
    {
        FacebookController.SendAnalytics("level_step", "steps", levelStep.ToString());
    }

    public static void SendPlayerImprovedHighestScore(int score)
    {
        FacebookController.SendAnalytics("player_improved_highest_score", "score", score.ToString());
    }

    public static void SendTutorialDone()
    {
        FacebookController.SendAnalytics("tutorial_done");
    }

    public static void SendVisitDayByDayThreeDays()
    {
        FacebookController.SendAnalytics("visit_day_by_day", "days", "3");
    }

    public static void SendVisitDayByDayFiveDays()
    {
        FacebookController.SendAnalytics("visit_day_by_day", "days", "5");
    }
}
