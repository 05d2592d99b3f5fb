using System;

/// <summary>
/// 钥匙: the id that pairs a key with its door.
/// </summary>
[Serializable]
public struct Trigger_KeyData
{
    public int iKeyId;
}
