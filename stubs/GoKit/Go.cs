// Stand-in for the GoKit tween plug-in's Go: starts tweens and ticks them every frame of the loop,
// from a component it adds to the scene on first use.
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
    private static Go m_instance;

    private readonly List<GoTween> m_tweens = new List<GoTween>();

    /// <summary>
    /// Tweens a_target's properties, as a_config names them, to their end values over a_duration seconds.
    /// </summary>
    public static GoTween to(object a_target, float a_duration, GoTweenConfig a_config)
    {
        if (m_instance == null)
        {
            new GameObject("GoKit").AddComponent<Go>();
        }
        GoTween tween = new GoTween(a_target, a_duration, a_config);
        m_instance.m_tweens.Add(tween);
        return tween;
    }

    internal static void remove(GoTween a_tween)
    {
        if (m_instance != null)
        {
            m_instance.m_tweens.Remove(a_tween);
        }
    }

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }

    private void Update()
    {
        foreach (GoTween tween in m_tweens.ToArray())
        {
            if (tween.Tick(Time.deltaTime))
            {
                m_tweens.Remove(tween);
            }
        }
    }
}
