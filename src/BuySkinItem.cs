using UnityEngine;
using ZentaBex;

/// <summary>
/// 皮膚Item
/// </summary>
public class BuySkinItem : MonoBehaviour
{
    /// <summary>
    /// 皮膚ID
    /// </summary>
    public SkinDataElement skinData;

    /// <summary>
    /// 貼圖
    /// </summary>
    public UITexture iconTex;

    /// <summary>
    /// 角色
    /// </summary>
    public GameObject mObj;

    /// <summary>
    /// 角色旋轉
    /// </summary>
    public Transform iconTran;

    /// <summary>
    /// 描述
    /// </summary>
    public UILabel descL;

    /// <summary>
    /// 解鎖物件
    /// </summary>
    public GameObject mUnlockObj;

    /// <summary>
    /// 解鎖需要數量
    /// </summary>
    public UILabel mUnlockL;

    /// <summary>
    /// 解鎖按鈕
    /// </summary>
    public UIButton mUnlockBtn;

    /// <summary>
    /// 解鎖道具icon
    /// </summary>
    public UISprite mUnlockIcon;

    /// <summary>
    /// 指定穿著物件
    /// </summary>
    public GameObject mEquNeedObj;

    /// <summary>
    /// 指定穿著按鈕
    /// </summary>
    public UIButton mEquNeedBtn;

    /// <summary>
    /// 已可使用
    /// </summary>
    public GameObject mEquedObj;

    
}
