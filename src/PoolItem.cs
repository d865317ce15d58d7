/*
 * Resets a pooled instance between uses. Init caches the particle systems, lights and UI rects
 * under the object once. Free flags the UI rects and hands the object back to the pool registered
 * for its prefab. OnReuse, run when the pool hands the object out again, restarts its effects.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A poolable object that manages resetting itself on being brought out of the pool
/// </summary>
public class PoolItem : MonoBehaviour
{
    private UnityEngine.Object m_prefab;
    public UnityEngine.Object Prefab
    {
        get { return m_prefab; }
        set { m_prefab = value; }
    }

    /// <summary>
    /// Each array is null rather than empty when Init finds no such component, so the loops below
    /// are skipped.
    /// </summary>
    private ParticleSystem[] m_particleSystems;
    private Light[] m_lights;
    private UIRect[] m_uiRects;

    private bool UIRectsInPool
    {
        set
        {
            if (m_uiRects != null)
            {
                for (int i = 0; i < m_uiRects.Length; i++)
                {
                    UIRect uiRect = m_uiRects[i];

                    if (uiRect != null)
                    {
                        uiRect.InPool = value;
                    }
                }
            }
        }
    }

    public void Init()
    {
        ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>();
        Light[] lights = GetComponentsInChildren<Light>();
        // Passing true also collects UI rects on inactive children; the other two lookups see only
        // active ones.
        UIRect[] uiRects = GetComponentsInChildren<UIRect>(true);

        m_particleSystems = (particleSystems.Length > 0 ? particleSystems : null);
        m_lights = (lights.Length > 0 ? lights : null);
        m_uiRects = (uiRects.Length > 0 ? uiRects : null);
    }

    public void Free()
    {
        UIRectsInPool = true;

        // If there is no pool manager, no prefab, or no pool for this prefab, the object is not
        // handed back anywhere, though its UI rects are already flagged as in the pool.
        if (PoolManager.Instance && m_prefab)
        {
            Pool pool = PoolManager.Instance[m_prefab];

            if (pool)
            {
                pool.Free(gameObject);
            }
        }
    }

    public void OnReuse()
    {
        UIRectsInPool = false;

        if (m_particleSystems != null)
        {
            for (int i = 0; i < m_particleSystems.Length; i++)
            {
                ParticleSystem system = m_particleSystems[i];
                ParticleSystem.EmissionModule module = system.emission;
                module.enabled = true;

                // Passing false limits Stop, Clear and Play to this one system; child systems get
                // their own pass because the cached array holds every system under the item.
                if (!system.isStopped)
                {
                    system.Stop(false);
                }

                system.Clear(false);
                system.Play(false);
            }
        }

        if (m_lights != null)
        {
            for (int i = 0; i < m_lights.Length; i++)
            {
                Light light = m_lights[i];
                light.enabled = true;
            }
        }
    }
}
