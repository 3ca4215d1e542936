public static class StatisticsEventsController
{
    public static void SendStartLevel()
    {
        FacebookController.SendAnalitics("start_level");
    }

    public static void SendLevelStep(int levelStep)
    {
        FacebookController.SendAnalitics("level_step", "steps", levelStep.ToString());
    }

    public static void SendPlayerImprovedHighestScore(int score)
    {
        FacebookController.SendAnalitics("player_improved_highest_score", "score", score.ToString());
    }

    public static void SendTutorialDone()
    {
        FacebookController.SendAnalitics("tutorial_done");
    }

    public static void SendVisitDayByDayThreeDays()
    {
        FacebookController.SendAnalitics("visit_day_by_day", "days", "3");
    }

    public static void SendVisitDayByDayFiveDays()
    {
        FacebookController.SendAnalitics("visit_day_by_day", "days", "5");
    }
}
