using UnityEngine;
using System.Collections;

public class WaftingScoreScript : MonoBehaviour {

    /// <summary>
    /// OnUpdate委托
    /// </summary>
    public delegate void OnUpdateEvent();

	/// <summary>
	/// 飘窗类型
	/// </summary>
	public enum WaftingScoreType
	{
		OPEN,
		CLOSE
	}
	/// <summary>
	/// 飘窗数据
	/// </summary>
	public WaftingScoreData m_data = null;
    

    private OnUpdateEvent m_onUpdateEvent = null;
	public TweenAlpha m_tweenAlpha = null;

	public WaftingScoreType m_waftingScoreType = WaftingScoreType.CLOSE;

	public float m_showTime = 3f;

    /// <summary>
    /// Position follows the target only while a popup is open, through the delegate set in
    /// SwitchType.
    /// </summary>
    void Update()
    {
	    if(m_onUpdateEvent!=null)
        {
            m_onUpdateEvent();
        }
    }

    void RefreshPosition()
    {
        // A popup whose target was destroyed keeps its last position.
        if(m_data==null||m_data.m_target==null)
        {
            return;
        }
        // Maps the target's world position through the main camera onto the NGUI camera, so the
        // popup sits over the object on screen.
        transform.position = ExtensionOP.PositionBy3DWorldPosition(Camera.main, UICamera.mainCamera, m_data.m_target.transform.position);
    }

    /// <summary>
    /// 设置飘窗数据
    /// </summary>
	public void SetData(WaftingScoreData data)
    {
        m_data = data;
		SwitchType (WaftingScoreType.OPEN);
    }


	/// <summary>
	/// 刷新飘窗状态
	/// </summary>
	public void SwitchType(WaftingScoreType waftingScoreType)
	{
		m_waftingScoreType = waftingScoreType;
		switch(waftingScoreType)
		{
		case WaftingScoreType.OPEN:
			m_tweenAlpha.ResetToBeginning();
			m_tweenAlpha.PlayForward ();
			m_onUpdateEvent = RefreshPosition;
			// Every open starts a new timer in place of the one before, so an older timer does not
			// close a reopened popup early.
			StopAllCoroutines ();
			StartCoroutine (Wait ());
			break;
		case WaftingScoreType.CLOSE:
            m_onUpdateEvent = null;
			// Closing moves the popup far off screen instead of disabling it, so it stays ready to
			// be reused.
			transform.localPosition = new Vector3 (10000, 0, 0);
			break;
		default:
			break;
		}
	
	}

	/// <summary>
	/// 等待多少时间
	/// </summary>
	IEnumerator Wait()
	{
		yield return new WaitForSeconds (m_showTime);
		// Skips the close when the popup has already been closed, for example by Refresh.
		if (m_waftingScoreType != WaftingScoreType.CLOSE) 
		{
			SwitchType (WaftingScoreType.CLOSE);		
		}
	}

}
