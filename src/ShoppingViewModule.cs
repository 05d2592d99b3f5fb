/*
 * Builds the shop screen from a prefab, fills its grid with one tile per skin level plus an extra
 * remove-ads tile after key 3, and lets the player equip unlocked skins or unlock locked ones with
 * gold, diamonds or partners. OnCreate caches widgets by name and wires the click handlers, so it
 * must run before OnOpen. OnOpen subscribes to the video callback, shows the video entry when an
 * ad can play and redraws every tile, while OnClose unsubscribes. Reward videos pay 100 gold when
 * closed, up to three per calendar day tracked in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 购物模块
/// </summary>
public class ShoppingViewModule : EventObserver, Module, ViewModule, ILanguage
{
    public GameObject m_gameobject;
    private GameObject viewVideoObj;
    private UIButton viewBtn;
    private UIButton removeADBtn;
    private GameObject btn_exter;
    private GameObject btn_discount;
    private GameObject btn_timeLimit;
    private GameObject Btn_Exterior;
    private GameObject Btn_Discount;
    private GameObject Bg_Exterior;
    private GameObject Bg_Discount;
    private GameObject obj_exter;
    private GameObject obj_discount;
    private GameObject obj_timeLimit;
    private GameObject obj_itemRemoveAD;
    private UIGrid skinGrid;
    private BuySkinItem item_skin;
    private Transform item_removeAD;
    private UIScrollView Skin_ScrollView;

    /// <summary>
    /// Holds the skin tiles in the order dicSkinLevel enumerated them. OnClickBtn_EquOrUnlock
    /// indexes it with the key minus one, so key 1 maps to index 0.
    /// </summary>
    private List<BuySkinItem> allSkinItem = new List<BuySkinItem>();

    /// <summary>
    /// key_time stores the yyyy-MM-dd date that the counter saved under key_viewTimes belongs to.
    /// </summary>
    private string key_time = "ViewTimePoint_TeHui";
    private string key_viewTimes = "ViewTimesValue_TeHui";
    //是否可观看视频
    private bool IsCanVidew
    {
        get
        {
            // Evaluated on every read, so OnOpen may see different answers on its two reads.
            return ADUtils.Instance.isCanShowAd(ADUtils.AD_TYPE.TYPE_AD_VIDEO);
        }
    }

    private SkinDataModule skinData
    {
        get
        {
            return Singleton<DataModuleManager>
                .GetSingleton().GetDataModule<SkinDataModule>(DataNames.SkinDataModule);
        }
    }

    private GameDataModule gameData
    {
        get
        {
            return Singleton<DataModuleManager>
                .GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);
        }
    }

    public string GetName()
    {
        return ViewNames.shoppingView;
    }

    public void HandleEvent(EventObject eventObject)
    {

    }

    public void OnClose()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.OnViewVideo,OnViewVideo);
    }

    public GameObject OnCreate()
    {
        m_gameobject = GameObject.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/ShoppingMall"));

        var dic = ViewTools.collectAllGameObjects(m_gameobject);
        viewVideoObj = dic["Item_video"];
        viewBtn = dic["ViewBtn"].GetComponent<UIButton>();
        removeADBtn = dic["CNYBgSprite"].GetComponent<UIButton>();
        btn_exter = dic["ToggleExterior"];
        btn_discount = dic["ToggleDiscount"];
        btn_timeLimit = dic["ToggleTimeLimit"];

        Btn_Exterior = dic["Btn_Exterior"];
        Btn_Discount = dic["Btn_Discount"];
        Bg_Exterior = dic["Bg_Exterior"];
        Bg_Discount = dic["Bg_Discount"];

        UIEventListener.Get(btn_exter.gameObject).onClick = SetExterior;
        UIEventListener.Get(btn_discount.gameObject).onClick = SetDiscount;

        obj_exter = dic["ExteriorObject"];
        obj_discount = dic["DiscountObject"];
        obj_timeLimit = dic["TimeLimitObject"];
        obj_itemRemoveAD = dic["Item_removeAd"];
        skinGrid = dic["SkinGrid"].GetComponent<UIGrid>();
        item_skin = dic["Item_BuySkin"].GetComponent<BuySkinItem>();
        item_removeAD = dic["Item_Skin_RemoveAD"].transform;
        Skin_ScrollView = dic["Skin_ScrollView"].GetComponent<UIScrollView>();
        // The templates are hidden so that only their clones appear in the grid.
        item_skin.gameObject.SetActive(false);
        item_removeAD.gameObject.SetActive(false);
        // Loads the skin data before dicSkinLevel is enumerated.
        skinData.InitData();
        foreach (KeyValuePair<int, SkinDataElement> k in skinData.dicSkinLevel)
        {
            SkinDataElement skinD = k.Value;
            GameObject o = NGUITools.AddChild(skinGrid.gameObject, item_skin.gameObject);
            BuySkinItem im = o.GetComponent<BuySkinItem>();
            // Both buttons are renamed to the skin key because the shared click handler reads that
            // name to find its tile.
            im.mEquNeedBtn.gameObject.name = k.Key.ToString();
            im.mUnlockBtn.gameObject.name = k.Key.ToString();
            im.gameObject.SetActive(true);
            im.skinData = skinD;
            SetBuySkinItem(im);
            allSkinItem.Add(im);
            // The remove-ads tile is placed after the tile for key 3. It is not added to
            // allSkinItem, so the key-minus-one indexing still holds.
            if (k.Key == 3)
            {
                GameObject go = NGUITools.AddChild(skinGrid.gameObject, item_removeAD.gameObject);
                go.SetActive(true);
            }
            ShowSkin(k.Key, im.iconTex);
        }
        // The grid is laid out once, after all children have been added.
        skinGrid.repositionNow = true;
        skinGrid.Reposition();

        return m_gameobject;
    }
    private void ShowSkin(int i, UITexture tex)
    {
        // The prefab name is "UIBallModel_0" followed by the key, so key 2 gives "UIBallModel_02"
        // and key 12 gives "UIBallModel_012".
        Transform t = PoolManager.instance.effectPool.DoSpawn(
            string.Format("{0}0{1}", "UIBallModel_", i), Vector3.zero, Quaternion.identity, m_gameobject.transform);
        t.localScale = new Vector3(65000, 65000, 65000);
        // Each model is placed at (key + 1) × 500000 on every axis so the models stay far apart,
        // for example key 2 sits at 1500000. The tile texture and key are then passed to its
        // CameraRenderPic.
        t.position = Vector3.one * 500000 * (i + 1);
        t.GetComponent<CameraRenderPic>().SetTexture(tex, i);
    }
    private void SetExterior(GameObject g)
    {
        // Shows the exterior panel and its background and swaps which tab button is visible.
        // SetDiscount mirrors this.
        Bg_Exterior.SetActive(true);
        Bg_Discount.SetActive(false);
        Btn_Exterior.SetActive(false);
        Btn_Discount.SetActive(true);
        obj_exter.SetActive(true);
        obj_discount.SetActive(false);
    }
    private void SetDiscount(GameObject g)
    {
        Bg_Exterior.SetActive(false);
        Bg_Discount.SetActive(true);
        Btn_Exterior.SetActive(true);
        Btn_Discount.SetActive(false);
        obj_exter.SetActive(false);
        obj_discount.SetActive(true);
    }
    /// <summary>
    /// Puts a tile into one of three states: equipped, unlocked but not worn, or locked with a
    /// price shown.
    /// </summary>
    private void SetBuySkinItem(BuySkinItem im)
    {
        SkinDataElement skinD = im.skinData;
        // The icon scale defaults to 1. Only the partner icon is drawn four times larger.
        Vector3 dian = Vector3.one;
        if (skinD.IsUnlock)
        {
            if (skinData.CurLevelId == skinD.table.id)
            {
                im.mUnlockObj.gameObject.SetActive(false);
                im.mEquedObj.gameObject.SetActive(true);
                im.mEquNeedObj.gameObject.SetActive(false);
            }
            else
            {
                im.mUnlockObj.gameObject.SetActive(false);
                im.mEquedObj.gameObject.SetActive(false);
                im.mEquNeedObj.gameObject.SetActive(true);
            }
            UIEventListener.Get(im.mEquNeedBtn.gameObject).onClick = OnClickBtn_EquOrUnlock;
        }
        else
        {
            im.mUnlockObj.gameObject.SetActive(true);
            im.mEquedObj.gameObject.SetActive(false);
            im.mEquNeedObj.gameObject.SetActive(false);
            int num = 0;
            string icon = "Gold";
            // The price is the first non-zero cost in the order gold, diamond, partner. If all
            // three are zero, the tile shows "0" with the gold icon.
            if (skinD.table.UnlockedGold != 0)
            {
                num = skinD.table.UnlockedGold;
            }
            else if (skinD.table.UnlockedDiamond != 0)
            {
                num = skinD.table.UnlockedDiamond;
                icon = "Diamond";
            }
            else if (skinD.table.UnlockedPartner != 0)
            {
                num = skinD.table.UnlockedPartner;
                icon = "xiaohuoban";
                dian = Vector3.one * 4;
            }
            im.mUnlockL.text = num.ToString();
            im.mUnlockIcon.spriteName = icon;
            UIEventListener.Get(im.mUnlockBtn.gameObject).onClick = OnClickBtn_EquOrUnlock;
        }
        im.mUnlockIcon.transform.localScale = dian;

        im.descL.text = im.skinData.table.explain;
    }
    private void OnClickBtn_EquOrUnlock(GameObject gm)
    {
        // If the name does not parse, the error is logged and index stays 0, which selects the
        // first tile.
        string name = gm.name;
        int index = 0;
        try
        {
            index = int.Parse(name) - 1;
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        BuySkinItem im = allSkinItem[index];
        if (im == null) return;
        bool isBuy = false;
        //按钮中有两个功能，已经解锁后可以开始使用，没有解锁可以解锁
        if (im.skinData.IsUnlock)
        {
            // Clicking the skin that is already equipped does nothing.
            if (skinData.CurLevelId == im.skinData.table.id)
            { }
            else
            {
                skinData.CurLevelId = im.skinData.table.id;
                // Redraws every tile so the previously equipped skin falls back to its equip
                // button.
                RefreshGird();
            }
        }
        else
        {
            // Uses the same priority as SetBuySkinItem, so the charge matches the price on the
            // tile.
            if (im.skinData.table.UnlockedGold != 0)
            {
                if (gameData.Gold >= im.skinData.table.UnlockedGold)
                {
                    // DoConsumption receives a negative amount here to spend currency. OnViewVideo
                    // passes a positive one to grant it.
                    ViewTools.DoConsumption(im.skinData.table.UnlockedGold * (-1), CurrencyType.gold);
                    isBuy = true;
                }
                else
                {
                    ViewTools.ShowTips("the gold is not enough", Color.red);
                }
            }
            else if (im.skinData.table.UnlockedDiamond != 0)
            {
                if (gameData.Diamond >= im.skinData.table.UnlockedDiamond)
                {
                    ViewTools.DoConsumption(im.skinData.table.UnlockedDiamond * (-1), CurrencyType.diamond);
                    isBuy = true;
                }
                else
                {
                    ViewTools.ShowTips("the diamond is not enough", Color.red);
                }
            }
            else if (im.skinData.table.UnlockedPartner != 0)
            {
                if (gameData.Partner >= im.skinData.table.UnlockedPartner)
                {
                    ViewTools.DoConsumption(im.skinData.table.UnlockedPartner * (-1), CurrencyType.partner);
                    isBuy = true;
                }
                else
                {
                    ViewTools.ShowTips("the partner is not enough", Color.red);
                }
            }
            // isBuy is set only when the player could pay, so a shortfall leaves the skin locked
            // after the tip.
            if (isBuy)
            {
                //购买成功
                im.skinData.SetUnlock();
                ViewTools.ShowTips("success", Color.green);
                RefreshGird();
                //友盟自定义统计
                UmengUtils.m_builder.SendMessageByID(GAEventType.M6_BuySkin_, im.skinData.table.id.ToString());

            }
        }
    }
    private void RefreshGird()
    {
        for (int i = 0; i < allSkinItem.Count; i++)
        {
            SetBuySkinItem(allSkinItem[i]);
        }
    }
    private void ToViewVideo()
    {
        // Besides checking the daily cap, CanRewardViewVideo resets the counter on a new day.
        if (!CanRewardViewVideo())
        {
            ViewTools.ShowTips("Only 3 times a day", Color.red);
            return;
        }
        // Marks that this view started the ad, so OnViewVideo pays only for a video it launched.
        isVideo = true;
        ADUtils.Instance.showAd(ADUtils.AD_TYPE.TYPE_AD_VIDEO);
    }
    private bool isVideo = false;
    private void ToCloseView()
    {
        Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.shoppingView);
    }

    public void OnLanguageChange()
    {

    }

    public void OnOpen()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnViewVideo, OnViewVideo);
        // The entry is shown or hidden on each open because ad availability can change between
        // openings.
        viewVideoObj.gameObject.SetActive(IsCanVidew);

        //观看视频
        if (IsCanVidew)
        {
            // Clearing first keeps repeated openings from stacking ToViewVideo handlers.
            viewBtn.onClick.Clear();
            viewBtn.onClick.Add(new EventDelegate(ToViewVideo));
        }

        if (obj_itemRemoveAD != null) {
            obj_itemRemoveAD.SetActive(!ShopManager.Instance.HasRemovedID());
        }

        // The skin view may have unlocked or worn another skin since the tiles were set.
        RefreshGird();
        // Scrolls the list back to its starting position on every open.
        Skin_ScrollView.ResetPosition();

    }

    private void OnViewVideo(object mData)
    {
        if (mData == null)
        {
            return;
        }
        // The payload arrives as a boxed int and is turned back into the callback enum.
        VideoCallBack call = (VideoCallBack)((int)mData);
        if (call == VideoCallBack.Close)
        {
            // The cap is checked again at reward time because the count may have changed while the
            // ad was playing.
            if (isVideo && CanRewardViewVideo())
            {
                ViewTools.DoConsumption(100, CurrencyType.gold);
                AddViewVideoNum();
                //友盟自定义统计

                UmengUtils.m_builder.SendMessageByID(GAEventType.M2_ViewVideo_Glod);
            }
            // Cleared on any close, rewarded or not, so a later close event does not pay.
            isVideo = false;
        }
    }

    public void SubscribeEvents(EventSystem eventSystem)
    {

    }



    /// <summary>
    /// 次数加1
    /// </summary>
    void AddViewVideoNum()
    {
        // The counter is bumped only after a paid reward. The date key stays as CanRewardViewVideo
        // last wrote it.
        int value = PlayerPrefs.GetInt(key_viewTimes, 0);
        PlayerPrefs.SetInt(key_viewTimes, value + 1);
    }

    /// <summary>
    /// 控制观看视频次数
    /// </summary>
    private bool CanRewardViewVideo()
    {
        // Compares the stored date with today. If they match and 3 or more videos were counted, it
        // returns false. If the dates differ, or nothing was stored, it resets the counter to 0,
        // stores today's date and returns true. It writes PlayerPrefs even though it looks like a
        // query.
        string time = PlayerPrefs.GetString(key_time, string.Empty);
        string date = DateTime.Now.ToString("yyyy-MM-dd");
        if (time == date)
        {
            if (PlayerPrefs.GetInt(key_viewTimes, 0) >= 3)
            {
                return false;
            }
        }
        if (time != date)
        {
            PlayerPrefs.SetInt(key_viewTimes, 0);
            PlayerPrefs.SetString(key_time, date);
        }
        return true;
    }
}
