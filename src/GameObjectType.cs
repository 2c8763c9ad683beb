/// <summary>
/// 对象池里的界面物体，编号等于 ResourceManager.GetResource 的键
/// </summary>
public enum GameObjectType
{
    Equipment = 504,
    Artifact = 511,
}
