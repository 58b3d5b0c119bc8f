using UnityEngine;

/// <summary>
/// A decoration is removed once the carpet level reaches its Level; level 2 goes at carpet level 2.
/// </summary>
public class LandDecorate : MonoBehaviour
{
	public int Level;

	/// <summary>
	/// 更新显示状态
	/// </summary>
	/// <param name="carpetLevel">地毯当前等级</param>
	public void UpdateState(int carpetLevel)
	{
		// 如果当前装饰等级小于等于地毯等级，就删除
		if (Level <= carpetLevel)
		{
			GameObject.Destroy(gameObject);
		}
	}
}
