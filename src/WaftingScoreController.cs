using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 得分飘窗控制器
/// </summary>
public class WaftingScoreController : MonoBehaviour 
{
	/// <summary>
	/// 当前下标
	/// </summary>
	public int m_currentIndex=0;
	/// <summary>
	/// 飘窗列表
	/// </summary>
	public List<WaftingScoreScript> m_waftingScores = new List<WaftingScoreScript>();
	/// <summary>
	/// 获取指定飘窗脚本
	/// </summary>
	public WaftingScoreScript GetWaftingScoreByIndex(int index)
	{
		// Throws when the index is outside the list.
		return m_waftingScores [index];
	}

	/// <summary>
	/// 设置飘窗数据
	/// </summary>
	public void SetData(WaftingScoreData data)
	{
		// Popups are reused round-robin: with three popups the fourth call reuses the first, even
		// if it is still showing.
		if (m_currentIndex >= m_waftingScores.Count) 
		{
			m_currentIndex = 0;
		}
		m_waftingScores [ m_currentIndex ].SetData (data);
		m_currentIndex++;
	}

	/// <summary>
	/// 关闭所有飘窗
	/// </summary>
	public void Refresh()
	{
		for(int i =0;i<m_waftingScores.Count;i++)
		{
			m_waftingScores[i].SwitchType(WaftingScoreScript.WaftingScoreType.CLOSE);
		}
	}
}
