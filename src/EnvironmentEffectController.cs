/*
 * Keeps a static registry of live controllers so that one static switch can show or hide all
 * environment effects. Each controller registers in Awake and takes the current switch value at
 * once, and it unregisters in OnDestroy. Setting EnableEnvironmentEffect to a new value calls
 * SetActive on every registered GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnvironmentEffectController : MonoBehaviour
{
    private static List<EnvironmentEffectController> s_environmentEffectControllers = new List<EnvironmentEffectController>(20);
    private static bool s_enableEnvironmentEffect = true;

    public static bool EnableEnvironmentEffect
    {
        get
        {
            return s_enableEnvironmentEffect;
        }
        set
        {
            // Assigning the value it already has skips the loop over the registry.
            if(s_enableEnvironmentEffect != value)
            {
                s_enableEnvironmentEffect = value;
                for (int i = 0; i < s_environmentEffectControllers.Count; ++i)
                {
                    s_environmentEffectControllers[i].SetEnabled(s_enableEnvironmentEffect);
                }
            }
        }
    }

    public void SetEnabled(bool a_enabled)
    {
        gameObject.SetActive(a_enabled);
    }
    
    #region MonoBehaviour
    
    private void Awake()
    {
        // Registration happens in Awake, not OnEnable, so a controller stays listed while its
        // GameObject is inactive and a later switch back on can reactivate it.
        s_environmentEffectControllers.Add(this);
        SetEnabled(EnableEnvironmentEffect);
    }

    private void OnDestroy()
    {
        s_environmentEffectControllers.Remove(this);
    }

    #endregion
}
