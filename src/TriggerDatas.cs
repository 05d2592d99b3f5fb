using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 钥匙门: where its two colliders and the flying key sit (world), the key that opens it and
/// the scene animation it starts.
/// </summary>
[Serializable]
public class Tile_TriggerDoor
{
    public Vector3 checkPos;
    public Vector3 collisionPos;
    public Vector3 keyPos;
    public int iKeyId;
    public string mountName;
}

/// <summary>
/// 进度: the share of the level done when the ball passes, 0..1.
/// </summary>
[Serializable]
public struct Trigger_ProgressData
{
    public float progress;
}

/// <summary>
/// 引导: the collider's scale and the guide step it belongs to.
/// </summary>
[Serializable]
public struct TriggerGuideData
{
    public Vector3 scaleTrigger;
    public int iGuideID;
}

/// <summary>
/// One tween of a free-transformation piece: which tween, its end value and timing.
/// </summary>
[Serializable]
public class Trigger_FreeTweenData
{
    public Trigger_FreeTransformationType tweenType;
    public Vector3 end;
    public float delay;
    public float duration;
    public AnimationCurve animation = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    public UITweener.Style style;
    public float alphaFrom;
    public float alphaTo;
}

/// <summary>
/// One outcome of a random-currency step and its weight.
/// </summary>
[Serializable]
public class Trigger_RandomCurrencyData
{
    public CurrencyType currencyType;
    public int weight;
}

/// <summary>
/// 成就: reached on a level (0 shows always), which achievement field and its grade.
/// </summary>
[Serializable]
public class TriggerAchievementData
{
    public int level;
    public int enumType;
    public AchievementType achievementType;
}

/// <summary>
/// 场景设置: the light, fog and background the scene blends to over fChangeTime seconds;
/// vfogDistance is fog start (x) and end (y).
/// </summary>
[Serializable]
public struct TriggerChangeSceneSettingData
{
    public float fChangeTime;
    public Color ambientLight;
    public Color fogColor;
    public Color mainCameraColor;
    public Vector2 vfogDistance;
}

/// <summary>
/// 换材质: the shade slot to change, the blend time and the materials (comma list, the last used).
/// </summary>
[Serializable]
public class TriggerChangeShaderData
{
    public changeShadeID changeID;
    public float _ChangeTime;
    public string _materialArray;
}

/// <summary>
/// 换天空: the sky material, its blend time and colours.
/// </summary>
[Serializable]
public class TriggerChangeSkyShaderData
{
    public float _ChangeTime;
    public string _MaterialPath;
    public List<Color> skyColorList = new List<Color>();
    public List<Color> skyMaterialColorList = new List<Color>();
}

/// <summary>
/// One leg of a scripted camera move: position and rotation from/to (local to the trigger),
/// each with its curve, over duration seconds.
/// </summary>
[Serializable]
public class Trigger_MoveCameraTrackData
{
    public bool coverPos;
    public Vector3 posFrom;
    public Vector3 posTo;
    public float duration;
    public AnimationCurve posCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    public bool coverRotate;
    public Vector3 rotateFrom;
    public Vector3 rotateTo;
    public AnimationCurve rotateCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
}
