/// <summary>
/// 无尽关卡的成长系数：超出关卡表后，每多一层各数值乘以对应系数，碎片按层数线性增加
/// </summary>
public class LevelEndless
{
    //离线收益 - 金币
    public double GoldOffline;
    //离线收益 - DSP
    public double DSPOffline;
    //怪物的生命值
    public double EnemyHP;
    //怪物金币奖励
    public double EnemyGolds;
    //Boss的生命值
    public double BossHP;
    //Boss金币奖励
    public double BossGolds;
    //哥布林的生命值
    public double GoblingHp;
    //哥布林金币奖励
    public double GoblingGolds;
    //每层碎片奖励
    public double Chip;
}
