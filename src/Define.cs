/*
 * Holds shared game plumbing: a height-bucketed cache of fog-shifted material copies, string keys
 * and colors for resources, sounds, effects, tags and saved player data, and extension helpers for
 * tweens, animators, UVs and game objects. ChangeShader looks through the cached buckets for one
 * whose key height lies within 4 of the requested height, then returns the named material there or
 * adds one. When no bucket is close enough, CreateMat opens a new bucket keyed by that height. The
 * bucket cache is static, so every ChangeShaderList instance reads and writes the same one.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each instance owns a small private material pool used by GetTempMat, while ChangeShader and
/// CreateMat work on the static bucket cache shared by all instances.
/// </summary>
public class ChangeShaderList
{
    /// <summary>
    /// Filled once by the constructor with copies of GameLauncher._gameLancher.tempMat; GetTempMat
    /// hands the entries out in order.
    /// </summary>
    private List<Material> listMat = new List<Material>();
    /// <summary>
    /// Index of the last pooled material handed out; starting at -1 makes the first GetTempMat call
    /// use slot 0. GetTempMat only ever increases it.
    /// </summary>
    public int mIndex = -1;
    public ChangeShaderList()
    {
        // The loop runs once, so the pool holds a single material. The constructor reads
        // GameLauncher._gameLancher, so that must already be assigned when an instance is created.
        for (int n = 0; n < 1; n++)
        {
            Material mat = new Material(GameLauncher._gameLancher.tempMat);
            listMat.Add(mat);
        }
    }

    /// <summary>
    /// Outer key is the height of the request that created a bucket; inner key is a material name.
    /// Buckets are never removed, and a bucket's key stays at its first height rather than moving
    /// toward later requests.
    /// </summary>
    private static Dictionary<float, Dictionary<string, Material>> dicMaterial = new Dictionary<float, Dictionary<string, Material>>();
    /// <summary>
    /// With the one pooled material, the first call moves mIndex from -1 to 0, copies mMat's
    /// properties into slot 0 and returns it. On the second call 0 + 1 &lt; 1 fails, so it and
    /// every later call return a fresh copy instead.
    /// </summary>
    private Material GetTempMat(Material mMat)
    {
        if (mIndex + 1 < listMat.Count)
        {
            mIndex++;
            // Reuses the pooled object by overwriting its property values rather than allocating a
            // new material.
            listMat[mIndex].CopyPropertiesFromMaterial(mMat);
            return listMat[mIndex];
        }
        return new Material(mMat);
    }
    /// <summary>
    /// 根据Index在字典里获取材质
    /// </summary>
    public Material ChangeShader(float mY,string mName, Material mMaterial)
    {
        // Snapshotting the keys into a list lets the loop index them by position. If mY lies
        // within 4 of two keys, say 10 and 17 with mY 13.5, whichever key comes first in this list
        // is used.
        int i = 0;
        List<float> keyList=new List<float>(ChangeShaderList.dicMaterial.Keys);
        for (i = 0; i < keyList.Count; i++)
        {
            // The first key within 4 of mY, above or below, gives the bucket. With key 10, mY 13
            // or mY 7 reuse it, while mY 15 or mY 2 try the next key, then a new bucket at mY.
            if (Mathf.Abs(mY - keyList[i])<=4)
            {
                //根据名字判断字典里是否有该遮罩
                if (ChangeShaderList.dicMaterial[keyList[i]].ContainsKey(mName))
                {
                    // A hit hands back the same Material object each time, so a change made
                    // through one caller shows for every caller asking for this name near this
                    // height. Its fog start was set by the first request's height: created at mY
                    // 10, it is still returned unchanged for mY 13.
                    return ChangeShaderList.dicMaterial[keyList[i]][mName];
                }
                else
                {
                    // Working on a copy keeps the caller's mMaterial unchanged.
                    Material mat = new Material(mMaterial);
                    //修改shader里面的属性值
                    float mLineY = mat.GetFloat("_FogYStartPos");
                    // The shift adds to whatever the source material holds: a base of 2 with mY 10
                    // gives 12.
                    mat.SetFloat("_FogYStartPos", mLineY + mY);
                    // Stored under the bucket's existing key, not under mY, so the bucket stays
                    // anchored at its first height.
                    ChangeShaderList.dicMaterial[keyList[i]].Add(mName, mat);
                    return mat;
                }
            }
            else
            {
                // This key is more than 4 from mY; the next one is checked.
                continue;
            }
        }
        // Reached when no key is within 4 of mY (or the cache is empty).
        return CreateMat(mY, mName, mMaterial);
    }

    /// <summary>
    /// 创建一条新的线
    /// </summary>
    private Material CreateMat(float mY, string mName, Material mMaterial)
    {
        // Same copy-and-shift as the miss branch in ChangeShader, so a material has the same fog
        // start whichever path created it.
        Material mat = new Material(mMaterial);
        //修改shader里面的属性值
        float mLineY = mat.GetFloat("_FogYStartPos");
        mat.SetFloat("_FogYStartPos", mLineY + mY);
        // The new bucket starts with just this name; other names requested within 4 of mY are
        // added to it later by ChangeShader.
        Dictionary<string, Material> bucket = new Dictionary<string, Material>();
        bucket.Add(mName, mat);
        // ChangeShader comes here only when no bucket lies within 4 of mY, so this adds a bucket.
        ChangeShaderList.dicMaterial[mY] = bucket;
        return mat;
    }
}


/// <summary>
/// 公共定义
/// </summary>
public class CommonDefine
{
    /// <summary>
    /// 资源路径
    /// </summary>
    public const string ResourcesPath_Effect = "Pack/Effect/";
    /// <summary>
    /// Each folder prefix ends in a slash, so appending an asset name gives a full relative path.
    /// </summary>
    public const string ResourcesPath_UI = "Prefab/UI/";
    public const string ResourcesPath_Role = "Pack/Skin/";
    
    //Skin路径
    public const string Resources_Skin = "Skin_";
    /// <summary>
    /// Also ends in a slash, so a level name can be appended directly.
    /// </summary>
    public const string Resources_LevelData = "TileMap/";

    //UI显示的用到3d模型的key名固定
    public const string UI3DModelKey = "3DUIModelKey";

    /// <summary>
    /// 音效key
    /// </summary>
    public const string Audio_Jump = "Jump";
    /// <summary>
    /// Sound keys passed to the audio lookup; several values differ from their constant names.
    /// </summary>
    public const string Audio_Getthekey = "Getthekey";
    public const string Audio_Openthedoor = "Openthedoor";
    /// <summary>
    /// Audio_DropDie and Audio_CrashDie hold the same text, so both kinds of death resolve to one
    /// sound.
    /// </summary>
    public const string Audio_DropDie = "down";
    public const string Audio_CrashDie = "down";
    public const string Audio_Error = "error";
    public const string Audio_Right = "right";
    /// <summary>
    /// These two values are the same strings as EffectPool_BestAction and EffectPool_PefectAction,
    /// so one name serves both as a sound key and as an effect key.
    /// </summary>
    public const string Audio_BestAction = "Effect_Best_Action";
    public const string Audio_PefectAction = "Effect_Pefect_Action";
    //音乐
    public const string Music_SelectLevel = "SelectLevel";
    /// <summary>
    /// Effect keys for trigger pickups, kept apart from the EffectPool_ group below.
    /// </summary>
    public const string Effect_TriggerDiamond = "Effect_TriggerDiamond";
    public const string Effect_TriggerFatiguePoint = "Effect_TriggerFatiguePoint";
    public const string Effect_TriggerGold = "Effect_TriggerGold";
    public const string Effect_TriggerPartner = "Effect_TriggerPartner";
    /// <summary>
    /// 特效key
    /// </summary>
    public const string EffectPool_Getthekey = "Effect_Getthekey";//拿到钥匙
    public const string EffectPool_Openthedoor = "Effect_Openthedoor";
    public const string EffectPool_UIDeathStar = "Effect_UIDeathStar";
    public const string EffectPool_UIGetKey = "Effect_UIGetKey";
    public const string EffectPool_Gold = "Effect_Gold_billbord";
    public const string EffectPool_Diamond = "Effect_Gold_daimend";
    public const string EffectPool_Fatigue = "Effect_Gold_Fatigue";
    public const string EffectPool_GetCollect = "Effect_GetCollect";
    public const string EffectPool_UICollect = "Effect_UICollect";
    public const string EffectPool_UIProgress = "Effect_UIProgress";
    public const string EffectPool_UIBest = "Effect_UIBest";
    public const string EffectPool_UIPefect = "Effect_UIPefect"; 
    public const string EffectPool_DiamondDrop = "Effect_DiamondDrop";    
    public const string EffectPool_CrashDie = "Effect_CrashDie"; 
    public const string EffectPool_Pingtai = "EffectPingTai";
    public const string EffectPool_BestAction = "Effect_Best_Action";
    public const string EffectPool_PefectAction = "Effect_Pefect_Action";
    public const string EffectPool_PefectParticle = "Effect_PefectParticle";
    public const string EffectPool_Nova = "Effect_Nova";
    public const string EffectPool_LevelUp = "Effect_LevelUp";
    public const string EffectPool_EnterLevelGold = "Effect_EnterGoldLevel";
    public const string EffectPool_PerfectGoldLevel = "Effect_PerfectGoldLevel";
    public const string EffectPool_OutLevelGold = "Effect_OutGoldLevel";
    public const string UIEffectPool_Good = "UIEffect_Good";
    public const string UIEffectPool_Great = "UIEffect_Great";
    public const string UIEffectPool_Amazing = "UIEffect_Amazing";
    public const string UIEffectPool_Unbelievable = "UIEffect_Unbelievable";
    public const string UIEffectPool_Gold = "UIEffect_Gold";
    public const string UIEffectPool_Diamond = "UIEffect_Diamond";
    /// <summary>
    /// Ends in an underscore, so it is a prefix to which a suffix is appended, not a complete key.
    /// </summary>
    public const string EffectPool_UIBallModel = "UIBallModel_";
    public const string UIEffectPool_Tips = "UIEffect_Tips";

    //Tag
    public const string Tag_TriggerDie = "TriggerDie";
    /// <summary>
    /// Unity compares tags as exact strings, so these values must match the tag names set on
    /// objects; Tag_Transformation's value is "TriggerTransformation", not its constant name.
    /// </summary>
    public const string Tag_TriggerAnimator = "TriggerAnimator";
    public const string Tag_Transformation = "TriggerTransformation";
    /// <summary>
    /// 玩家预存数据
    /// </summary>
    public const string Prefs_RandomCurrency = "Prefs_RandomCurrency";//随机掉落金币和钻石的范围 格式：mMin|mMax 
    public const string Prefs_RanColor = "Prefs_RanColor";

    /// <summary>
    /// Saved-value keys for the player's currencies and points.
    /// </summary>
    public const string Prefs_gold = "Prefs_gold";
    public const string Prefs_diamond = "Prefs_diamond";
    public const string Prefs_fatiguePoint = "Prefs_fatiguePoint";
    public const string Prefs_partnerPoint = "Prefs_partnerPoint";
    //无尽模式
    public const string Prefs_infiniteDieTimes = "Prefs_infiniteDieTimes";
    /// <summary>
    /// Keys for the endless mode's death count and level.
    /// </summary>
    public const string Prefs_infiniteLevel = "Prefs_infiniteLevel";

    //训练场
    public const string Prefs_trainingData = "Prefs_trainingData_";

    //皮肤
    public const string Prefs_skinData = "Prefs_skinData_";

    //训练场内的关卡解锁已用key
    public const string Prefs_isUnlock = "isUnlock";
    /// <summary>
    /// Bare field names with no prefix; on their own they are not unique, but GetPrefs_trainingData
    /// or GetPrefs_skinData can combine one with an ID into a distinct key.
    /// </summary>
    public const string Prefs_progress = "progress";
    public const string Prefs_alreadyPlayUnlock = "alreadyPlayUnlock";//已播放解锁动画 就不需要播 回收的时候置true
    public const string Prefs_alreadyPlayClear = "alreadyPlayClear";

    //解锁打好最后一关后的切换场景动画
    public const string Prefs_UnlockTraining = "UnlockTraining";
    public const string Prefs_AlreadyPlayUnlockTraining = "AlreadyPlayUnlockTraining";

    public const string Prefs_isFirstClear = "isFirstClear";//是否首次通关 互动升级

    public const string Prefs_CurrSkinID = "CurrSkinID";

    /// <summary>
    /// Restart count and fatigue timing keys; the code here does not fix their stored types.
    /// </summary>
    public const string Prefs_ReStartTimes = "ReStartTimes";
    public const string Prefs_FatigueTime = "FatigueTime";
    public const string Prefs_FatigueCoolDown = "FatigueCoolDown";

    //autofly存储的等级值
    public const string USERDEFAULT_LEVELUPVALUE = "LevelUpValue";
    //best 里程碑 本地存储key
    public const string USERDEFAULT_BESTMETER = "bestMeter";

    //第一次启动游戏
    public const string Prefs_isFirstLaunch = "isFirstLaunch";

    //需要使用PlayerPrefs保存的UI  以备下次启动游戏 显示显示相同的Tips
    public const string UIShow_Tips = "UIShow_Tips";
    //退出时间
    public const string QuitTime = "QuitTime";

	//需要使用PlayerPrefs保存的UI  以备下次启动游戏 显示显示UI：敬请期待
	public const string WaringCommingSoonUI = "WaringCommingSoonUI";

    /// <summary>
    /// 对象颜色
    /// </summary>
    public static Color groundTrainingItemOn = new Color(178f / 255f, 192f / 255f, 203f / 255f);
    /// <summary>
    /// Channels are given as 0–255 values divided by 255 because Color takes 0–1 floats; the
    /// three-argument constructor leaves alpha at 1.
    /// </summary>
    public static Color groundTrainingItemOff = new Color(157f / 255f, 180f / 255f, 179f / 255f);

    public static Color Color_TrainingLabel = new Color(89f / 255f, 169f / 255f, 192f / 255f);
    /// <summary>
    /// Each channel is 1 minus a value over 255, so red is 254/255, green 245/255 and blue 143/255.
    /// </summary>
    public static Color Color_DeathViewLabel = new Color(1 - (1f / 255f), 1 - (10f / 255f), 1 - (112f / 255f));

    /// <summary>
    /// Both unlock colors hold identical RGB values, so these two constants produce the same
    /// appearance.
    /// </summary>
    public static Color Color_TrainingItemUnLockYes = new Color(54f / 255f, 57f / 255f, 85f / 255f);
    public static Color Color_TrainingItemUnLockNo = new Color(54f / 255f, 57f / 255f, 85f / 255f);
         
    /// <summary>
    /// 训练场是否通关
    /// </summary>
    public static string GetPrefs_trainingData(int mID, string mField)
    {
        // The prefix already ends in an underscore, so mID 3 with mField "isUnlock" gives
        // "Prefs_trainingData_3_isUnlock".
        return string.Format("{0}{1}_{2}", Prefs_trainingData, mID, mField);
    }

    /// <summary>
    /// 皮肤
    /// </summary>
    public static string GetPrefs_skinData(int mID, string mField)
    {
        // Same pattern as the training keys: mID 5 with mField "progress" gives
        // "Prefs_skinData_5_progress".
        return string.Format("{0}{1}_{2}", Prefs_skinData, mID, mField);
    }
}
/// <summary>
/// Extension methods for transforms, tween components, animators, materials, meshes and game
/// objects.
/// </summary>
public static class ExtendTools
{
    /// <summary>
    /// A null target or a missing TweenPosition is a silent no-op. mDirection goes straight to
    /// Play, and with mReset true the tween is rewound before playing.
    /// </summary>
    public static void TweenPosPlay(this Transform mTarget, bool mDirection, EventDelegate mCallBack = null, bool mReset=true)
    {
        if (mTarget != null)
        {
            TweenPosition tween = mTarget.GetComponent<TweenPosition>();
            if (tween == null)
            {
                return;
            }
            // Clearing first means only mCallBack, or nothing, runs when the tween finishes, so
            // callbacks from earlier plays do not fire again.
            tween.onFinished.Clear();
            if (mCallBack!=null)
            {
                tween.onFinished.Add(mCallBack);
            }
            if (mReset)
            {
                tween.ResetToBeginning();
            }
            tween.Play(mDirection);
        }
    }
    /// <summary>
    /// Drives every TweenPosition on the object together; with none attached the loop does nothing.
    /// </summary>
    public static void TweensPosPlay(this Transform mTarget, bool mDirection, EventDelegate mCallBack = null, bool mReset = true)
    {
        if (mTarget != null)
        {
            TweenPosition[] tweens = mTarget.GetComponents<TweenPosition>();
            for (int i = 0; i < tweens.Length; i++)
            {
                // Only the first component's finish list is cleared and given the callback, so it
                // fires once for the group while the other components keep their existing lists.
                if (i==0)
                {
                    if (tweens[i] == null)
                    {
                        return;
                    }
                    tweens[i].onFinished.Clear();
                    if (mCallBack != null)
                    {
                        tweens[i].onFinished.Add(mCallBack);
                    }
                }
                if (mReset)
                {
                    tweens[i].ResetToBeginning();
                }
                tweens[i].Play(mDirection);
             }
        }
    }
    /// <summary>
    /// Same sequence as TweenPosPlay, applied to a single TweenRotation.
    /// </summary>
    public static void TweenRotPlay(this Transform mTarget, bool mDirection, EventDelegate mCallBack = null, bool mReset = true)
    {
        if (mTarget != null)
        {
            TweenRotation tween = mTarget.GetComponent<TweenRotation>();
            if (tween == null)
            {
                return;
            }
            tween.onFinished.Clear();
            if (mCallBack != null)
            {
                tween.onFinished.Add(mCallBack);
            }
            if (mReset)
            {
                tween.ResetToBeginning();
            }
            tween.Play(mDirection);
        }
    }
    /// <summary>
    /// Same sequence as TweenPosPlay, applied to a single TweenScale.
    /// </summary>
    public static void TweenScalePlay(this Transform mTarget, bool mDirection, EventDelegate mCallBack = null, bool mReset = true)
    {
        if (mTarget != null)
        {
            TweenScale tween = mTarget.GetComponent<TweenScale>();
            if (tween == null)
            {
                return;
            }
            tween.onFinished.Clear();
            if (mCallBack != null)
            {
                tween.onFinished.Add(mCallBack);
            }
            if (mReset)
            {
                tween.ResetToBeginning();
            }
            tween.Play(mDirection);
        }
    }
    /// <summary>
    /// Same group logic as TweensPosPlay: every TweenScale plays, and the first one carries the
    /// callback.
    /// </summary>
    public static void TweensScalePlay(this Transform mTarget, bool mDirection, EventDelegate mCallBack = null, bool mReset = true)
    {
        if (mTarget != null)
        {
            TweenScale[] tweens = mTarget.GetComponents<TweenScale>();
            for (int i = 0; i < tweens.Length; i++)
            {
                if (i == 0)
                {
                    if (tweens[i] == null)
                    {
                        return;
                    }
                    tweens[i].onFinished.Clear();
                    if (mCallBack != null)
                    {
                        tweens[i].onFinished.Add(mCallBack);
                    }
                }
                if (mReset)
                {
                    tweens[i].ResetToBeginning();
                }
                tweens[i].Play(mDirection);
            }
        }
    }
    /// <summary>
    /// Same sequence as TweenPosPlay, applied to a single TweenAlpha.
    /// </summary>
    public static void TweenAlphaPlay(this Transform mTarget, bool mDirection, EventDelegate mCallBack = null, bool mReset = true)
    {
        if (mTarget != null)
        {
            TweenAlpha tween = mTarget.GetComponent<TweenAlpha>();

            if (tween == null)
            {
                return;
            }
            tween.onFinished.Clear();
            if (mCallBack != null)
            {
                tween.onFinished.Add(mCallBack);
            }
            if (mReset)
            {
                tween.ResetToBeginning();
            }
            tween.Play(mDirection);
        }
    }
    /// <summary>
    /// Same group logic as TweensPosPlay, applied to every TweenAlpha on the object.
    /// </summary>
    public static void TweensAlphaPlay(this Transform mTarget, bool mDirection, EventDelegate mCallBack = null, bool mReset = true)
    {
        if (mTarget != null)
        {
            TweenAlpha[] tweens = mTarget.GetComponents<TweenAlpha>();
            for (int i = 0; i < tweens.Length; i++)
            {
                if (i == 0)
                {
                    if (tweens[i] == null)
                    {
                        return;
                    }
                    tweens[i].onFinished.Clear();
                    if (mCallBack != null)
                    {
                        tweens[i].onFinished.Add(mCallBack);
                    }
                }
                if (mReset)
                {
                    tweens[i].ResetToBeginning();
                }
                tweens[i].Play(mDirection);
            }
        }
    }

    /// <summary>
    /// 动画即刻起动后面的带回调
    /// </summary>
    public static void TweenFromPlayTo(this TweenPosition tweenPos,Vector3 mFrom,Vector3 mTo,EventDelegate mCallBack=null)
    {
        // mFrom and mTo are world positions; moving the transform there and reading localPosition
        // converts each into the parent-local coordinates the tween's from and to use.
        tweenPos.transform.position = mFrom;
        tweenPos.from = tweenPos.transform.localPosition;
        tweenPos.transform.position = mTo;
        tweenPos.to = tweenPos.transform.localPosition;

        tweenPos.onFinished.Clear();
        tweenPos.onFinished.Add(mCallBack);

        // After rewinding, Play(true) runs forward from the converted mFrom toward mTo.
        tweenPos.ResetToBeginning();

        tweenPos.Play(true);
    }
    public static void ToEndValue(this TweenPosition tweenPos)
    {
        // Snaps the object to the tween's end value in local space without changing the tween's
        // play state.
        tweenPos.transform.localPosition = tweenPos.to;
    }
    public static void ToEndValue(this TweenAlpha tween)
    {
        // GetComponentInChildren checks this object first and then its children; when no UIRect is
        // found, nothing changes.
        UIRect mTexture = tween.transform.GetComponentInChildren<UIRect>();
        if (mTexture != null)
        {
            mTexture.alpha = tween.to;
        }
    }

    /// <summary>
    /// 获取AnimationClip
    /// </summary>
    public static AnimationClip GetAnimationClip(this Animator mAnimator, string mClipName)
    {
        // Linear search by exact clip name that returns the first match, or null when the
        // animator, its controller, or a matching clip is missing.
        if (mAnimator != null && mAnimator.runtimeAnimatorController != null)
        {
            for (int i = 0; i < mAnimator.runtimeAnimatorController.animationClips.Length; i++)
            {
                if (mAnimator.runtimeAnimatorController.animationClips[i].name == mClipName)
                {
                    return mAnimator.runtimeAnimatorController.animationClips[i];
                }
            }
        }
        return null;
    }
    public static bool HasAnimationClip(this Animator mAnimator, string mClipName)
    {
        // Same search as GetAnimationClip, reporting only whether a match exists.
        if (mAnimator != null && mAnimator.runtimeAnimatorController != null)
        {
            for (int i = 0; i < mAnimator.runtimeAnimatorController.animationClips.Length; i++)
            {
                if (mAnimator.runtimeAnimatorController.animationClips[i].name == mClipName)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 移动UV
    /// </summary>
    public static void MoveUV(this Material mMat,int mID)
    {
        float wide = 10;
        float high = 10;

        int offsetX = 0;
        int offsetY = 0;

        // mID 0 gives an offset of (0, 10/512 ≈ 0.0195) and mID 1 gives (0.0195, 0.0195); any
        // other ID leaves both at 0.
        switch (mID)
        {
            case 0:
                offsetX = 0;
                offsetY = 1;
                break;
            case 1:
                offsetX = 1;
                offsetY = 1;
                break;
        }

        // This replaces the material's texture offset rather than adding to it, so repeated calls
        // do not accumulate.
        mMat.mainTextureOffset = new Vector2(wide / 512 * offsetX, high / 512 * offsetY);
    }

    /// <summary>
    /// 移动UV
    /// </summary>
    public static void MoveUV(this Mesh mMesh, int mJumpColor, Vector2[] mUvs=null)
    {
        float wide = 32;
        float high = 32;

        float offsetX = 0;
        float offsetY = 0;

        // Only x moves: each mJumpColor step adds 32/512 = 0.0625, so 3 adds 0.1875, and offsetY
        // stays 0.
        offsetX = mJumpColor;
        if (mUvs == null)
        {
            // With mUvs omitted, the mesh's current UVs are the base, so repeated calls stack
            // their shifts; passing the unshifted UVs gives an absolute position instead.
            mUvs = mMesh.uv;
        }
        Vector2[] mUv2s = new Vector2[mUvs.Length];

        for (int i = 0; i < mUvs.Length; i++)
        {
            mUv2s[i] = new Vector2(mUvs[i].x + offsetX * wide / 512, mUvs[i].y + offsetY * high / 512);
        }
        // Mesh.uv returns a copy, so the shifted array has to be assigned back for the mesh to
        // change.
        mMesh.uv = mUv2s;
    }

    public static void MoveUVHandle(this Mesh mMesh, Vector2[] mUvs=null)
    {
        float wide = 32;
        float high = 32;

        // A fixed step of 7 gives an x shift of 7 × 32 / 512 = 0.4375.
        float offsetX = 7;
        float offsetY = 0;

        if (mUvs == null)
        {
            mUvs = mMesh.uv;
        }
        Vector2[] mUv2s = new Vector2[mUvs.Length];

        for (int i = 0; i < mUvs.Length; i++)
        {
            mUv2s[i] = new Vector2(mUvs[i].x + offsetX * wide / 512, mUvs[i].y + offsetY * high / 512);
        }
        mMesh.uv = mUv2s;
    }

    public static void MoveUVDefault(this Mesh mMesh, Vector2[] mUvs=null)
    {
        float wide = 32;
        float high = 32;

        // With zero offsets, passing mUvs writes a copy of them back, restoring those UVs, while
        // null rewrites the mesh's current UVs unchanged.
        float offsetX = 0;
        float offsetY = 0;

        if (mUvs == null)
        {
            mUvs = mMesh.uv;
        }
        Vector2[] mUv2s = new Vector2[mUvs.Length];

        for (int i = 0; i < mUvs.Length; i++)
        {
            mUv2s[i] = new Vector2(mUvs[i].x + offsetX * wide / 512, mUvs[i].y + offsetY * high / 512);
        }
        mMesh.uv = mUv2s;
    }

    /// <summary>
    /// 赋值赋值一个GameObject的obj.SetActive(false);如果本身已经是false 则不做赋值操作
    /// </summary>
    public static void SetObjActive(this GameObject mObj, bool mActive)
    {
        // activeSelf reflects the object's own flag, not whether its parents are active, so this
        // skips the call only when that flag already matches.
        if (mObj.activeSelf != mActive)
        {
            mObj.SetActive(mActive);
        }
    }
}
