/*
 * Fades the scene's lighting when the ball enters. TriggerEnter snapshots the current ambient
 * light, fog colour, main camera background colour and fog start and end distances. UpdateElement
 * then blends each one from that snapshot toward the values in data over data.fChangeTime seconds.
 * The isChange flag and the timer link the two calls, and Read and Write carry data as JSON.
 */
using UnityEngine;
//切换场景里的灯光和环境时用的
public class TriggerChangeSceneSetting : BaseTriggerBox
{
    public TriggerChangeSceneSettingData data;

    bool isChange;
    float fCurTime;

    [HideInInspector]
    public Color m_ambientLightOri;
    [HideInInspector]
    public Color m_fogColorOri;
    [HideInInspector]
    public Color m_mainCameraColorOri;
    [HideInInspector]
    public Vector2 m_vfogDistanceOri;


    public override void Initialize()
    {
        base.Initialize();
    }
    public override void Read(string info)
    {
        data = JsonUtility.FromJson<TriggerChangeSceneSettingData>(info);
    }
    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }

    public override void UpdateElement()
    {
        base.UpdateElement();
        if (isChange)
        {
            fCurTime += Time.deltaTime;
            // This is the share of the fade that has elapsed: with fChangeTime 2, it is 0.25 after
            // 0.5 s. Color.Lerp and Vector2.Lerp clamp t above 1, so the last frame lands exactly
            // on the targets.
            float fPercent = fCurTime / data.fChangeTime;
            RenderSettings.ambientLight = Color.Lerp(m_ambientLightOri, data.ambientLight, fPercent);
            RenderSettings.fogColor = Color.Lerp(m_fogColorOri, data.fogColor, fPercent);
            CameraManager.cameraManager.SetCameraColor(Color.Lerp(m_mainCameraColorOri, data.mainCameraColor, fPercent));
            // x holds the fog start and y the fog end, the same packing TriggerEnter uses.
            Vector2 fDistance = Vector2.Lerp(m_vfogDistanceOri, data.vfogDistance, fPercent);
            RenderSettings.fogEndDistance = fDistance.y;
            RenderSettings.fogStartDistance = fDistance.x;
            if(fPercent >= 1)
            {
                isChange = false;
            }
        }
    }
    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);

        isChange = true;
        fCurTime = 0;
        // Taking the start values at entry means a second entry mid-fade restarts from the current
        // blend, not from the scene's first values.
        m_ambientLightOri = RenderSettings.ambientLight;
        m_fogColorOri = RenderSettings.fogColor;
        m_mainCameraColorOri = CameraManager.cameraManager.cameraShake.Cam.backgroundColor;
        
        m_vfogDistanceOri  = new Vector2(RenderSettings.fogStartDistance, RenderSettings.fogEndDistance);
    }
}
