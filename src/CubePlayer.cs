/// <summary>
/// 玩家方块
/// EnemyBase 生成时读取它的位置
/// </summary>
public class CubePlayer : UnityInstanceBase<CubePlayer>
{
}
