/*
 * Pairs a world object with the text of a floating score popup that follows it.
 */
using UnityEngine;

public class WaftingScoreData
{
	public WaftingScoreData(GameObject target,string text)
	{
		m_target = target;
		m_text = text;
	}
	public GameObject m_target;
	public string	m_text;
}
