// A plain stand-in for Unity's ad service, not the service: it plays no ad. Once initialized it is
// ready, and every ad it is asked to show reports that it was watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed, Skipped, Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("(ad stand-in: no ad played for " + placementId + ")");
            options.resultCallback(ShowResult.Finished);
        }
    }
}
