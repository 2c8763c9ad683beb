// Stand-in for ShareSDK's PlatformType and ResponseState enums (cn.sharesdk.unity3d), with the members used here.
namespace cn.sharesdk.unity3d
{
    /// <summary>
    /// The platform a share went to; Any when the user may pick any.
    /// </summary>
    public enum PlatformType
    {
        Any = 0
    }

    /// <summary>
    /// How a share ended.
    /// </summary>
    public enum ResponseState
    {
        Success,
        Fail,
        Cancel
    }
}
