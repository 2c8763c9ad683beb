/// <summary>
/// HUD文字的动画方式
/// </summary>
public enum HUDType
{
    Rise
}
