using UnityEngine;

/// <summary>
/// Acheivement type.
/// </summary>
public enum AchievementType
{
	/// <summary>
	/// 总分
	/// </summary>
	TotalScore,
	/// <summary>
	/// 最高分
	/// </summary>
	Best,
	/// <summary>
	/// 重生
	/// </summary>
	Reborn,
	/// <summary>
	/// 新手
	/// </summary>
	Begin,
	/// <summary>
	/// 合体
	/// </summary>
	Merge,
	/// <summary>
	/// 爆
	/// </summary>
	Explode,
}
