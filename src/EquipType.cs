/// <summary>
/// 装备类型
/// </summary>
public enum EquipType
{
    Weapon,
    Chest,
    Hat,
    Shoe,
    Artifact
}
