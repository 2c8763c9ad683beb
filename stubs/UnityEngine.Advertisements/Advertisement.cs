// Stand-in for Unity Ads (UnityEngine.Advertisements): there are no ads here; isSupported and IsReady are false and
// Show does nothing.
using System;

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// The ads service, unsupported here.
    /// </summary>
    public static class Advertisement
    {
        public static bool isSupported
        {
            get { return false; }
        }

        public static bool IsReady(string placementId)
        {
            return false;
        }

        public static void Show(string placementId, ShowOptions options)
        {
        }
    }

    /// <summary>
    /// Options of an ad show: the callback with its result.
    /// </summary>
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    /// <summary>
    /// How an ad show ended.
    /// </summary>
    public enum ShowResult
    {
        Finished
    }
}
