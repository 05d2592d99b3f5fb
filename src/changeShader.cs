using UnityEngine;

/// <summary>
/// 换色: keeps its renderer's material on the shade changeID of the current colour theme. It
/// registers with the launcher's ChangeColorList, which hands it theme changes and resets.
/// </summary>
public class changeShader : MonoBehaviour
{
    public changeShadeID changeID;

    private Renderer m_renderer;

    public void Init()
    {
        m_renderer = GetComponent<Renderer>();
        GameLauncher._gameLancher.colorList.AddShader(this);
        SetMaterial(MaterialPath());
    }

    void OnDestroy()
    {
        if (GameLauncher._gameLancher != null)
        {
            GameLauncher._gameLancher.colorList.RemoveShader(this);
        }
    }

    /// <summary>
    /// null: the theme changed, take its material. A TriggerChangeShaderData: take its last
    /// material when it names this shade.
    /// </summary>
    public void changeShadeProperty(object mValue)
    {
        TriggerChangeShaderData data = mValue as TriggerChangeShaderData;
        if (data == null)
        {
            SetMaterial(MaterialPath());
        }
        else if (data.changeID == changeID && !string.IsNullOrEmpty(data._materialArray))
        {
            string[] paths = data._materialArray.Split(',');
            SetMaterial(paths[paths.Length - 1]);
        }
    }

    //恢复默认材质
    public void Reset(object mValue)
    {
        if (GameController.m_gameControl != null)
        {
            SetMaterial(GameController.m_gameControl.getMaterialStr(changeID));
        }
    }

    string MaterialPath()
    {
        if (GameController.m_gameControl == null)
        {
            return null;
        }
        return GameController.m_gameControl.getNewMaterialStr(changeID);
    }

    void SetMaterial(string path)
    {
        if (m_renderer == null || string.IsNullOrEmpty(path))
        {
            return;
        }
        Material mat = Resources.Load<Material>(path);
        if (mat != null)
        {
            m_renderer.sharedMaterial = mat;
        }
    }
}
