// Stands in for the ad network (not its code): showing an ad prints the placement and answers
// that it was watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            Console.WriteLine("[ad] showing " + placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
