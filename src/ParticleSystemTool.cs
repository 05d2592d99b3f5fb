using UnityEngine;

/// <summary>
/// Shows an effect object and plays all its particle systems.
/// </summary>
public static class ParticleSystemTool
{
    public static void Play(GameObject effect)
    {
        effect.SetActive(true);
        foreach (ParticleSystem particle in effect.GetComponentsInChildren<ParticleSystem>(true))
        {
            particle.Play();
        }
    }
}
