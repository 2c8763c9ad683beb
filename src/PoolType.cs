/// <summary>
/// 对象池里的对话框参数行，编号等于 ResourceManager.GetResource 的键
/// </summary>
public enum PoolType
{
    Ui_DialogParamView = 505,
    Ui_DialogParamLvUpView = 506,
}
