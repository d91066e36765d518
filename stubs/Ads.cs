// Stand-in for the Unity Ads service (UnityEngine.Monetization and UnityEngine.Advertisements):
// placements are ready once initialised, an ad or banner is printed instead of shown, and a
// rewarded ad reports that it was watched to the end.
using System;

namespace UnityEngine.Monetization
{
    public enum ShowResult { Finished, Skipped, Failed }

    public delegate void ShowAdFinishCallback(ShowResult finishState);

    public static class Monetization
    {
        internal static bool initialized;

        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        public static PlacementContent GetPlacementContent(string placementId) => new ShowAdPlacementContent(placementId);
    }

    public class PlacementContent
    {
        public string placementId { get; }
        public PlacementContent(string placementId) { this.placementId = placementId; }
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public ShowAdPlacementContent(string placementId) : base(placementId) { }

        public void Show() => Console.WriteLine("Ad shown: " + placementId);

        public void Show(ShowAdFinishCallback callback)
        {
            Console.WriteLine("Ad shown: " + placementId + ", watched to the end");
            callback(ShowResult.Finished);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        /// <summary>
        /// Always false in this stub, while in Unity Ads it is true as long as an ad is on screen.
        /// </summary>
        public static bool isShowing => false;

        public static class Banner
        {
            public static void Show(string placementId) => Console.WriteLine("Banner shown: " + placementId);
            /// <summary>
            /// The destroy argument is ignored here; in Unity Ads, true also destroys the banner
            /// instead of only hiding it.
            /// </summary>
            public static void Hide(bool destroy) => Console.WriteLine("Banner hidden");
        }
    }
}
