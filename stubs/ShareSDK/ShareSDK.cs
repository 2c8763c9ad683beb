// Stand-in for the ShareSDK Unity component (cn.sharesdk.unity3d.ShareSDK): ShowPlatformList prints what is shared
// (Debug.Log) and answers Success through shareHandler, as if the user had picked a platform and the share went out.
using System.Collections;

namespace cn.sharesdk.unity3d
{
    /// <summary>
    /// The answer to a share request.
    /// </summary>
    public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

    /// <summary>
    /// The share component; the game sets shareHandler and calls ShowPlatformList.
    /// </summary>
    public class ShareSDK : UnityEngine.MonoBehaviour
    {
        public EventHandler shareHandler;
        private int reqID;

        /// <summary>
        /// Shares the content on the first of the given platforms (any platform when none are given).
        /// </summary>
        public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            reqID++;
            PlatformType type = platforms != null && platforms.Length > 0 ? platforms[0] : PlatformType.Any;
            UnityEngine.Debug.Log(string.Format("ShareSDK >> share to {0}: {1}", type, content));
            if (shareHandler != null)
                shareHandler(reqID, ResponseState.Success, type, new Hashtable());
            return reqID;
        }
    }
}
