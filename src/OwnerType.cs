/// <summary>
/// 装备的拥有者，英雄为其序号+1
/// </summary>
public enum OwnerType
{
    None = -1,
    Player = 0
}
