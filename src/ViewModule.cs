using UnityEngine;

/// <summary>
/// A screen: OnCreate builds its root once, OnOpen and OnClose run each time it is shown or hidden.
/// </summary>
public interface ViewModule : Module
{
    GameObject OnCreate();

    void OnOpen();

    void OnClose();
}
