// Stand-in for the GameAnalytics service (GameAnalyticsSDK): prints each event instead of sending it.
using System;

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static void Initialize() => Console.WriteLine("Analytics: initialized");

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02) =>
            Console.WriteLine($"Analytics: {progressionStatus} {progression01} {progression02}");

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score) =>
            Console.WriteLine($"Analytics: {progressionStatus} {progression01} {progression02} score {score}");
    }
}
