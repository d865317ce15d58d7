using UnityEngine;

/// <summary>
/// The scene's lighting presets.
/// </summary>
public class LightingManager : MonoBehaviour
{
    private static LightingManager m_instance;
    public static LightingManager Instance { get { return m_instance; } }

    /// <summary>
    /// A set of lights switched on and off together.
    /// </summary>
    [System.Serializable]
    public class Preset
    {
        public LightGroup Lights;

        public void TriggerOff()
        {
            Lights.gameObject.SetActive(false);
        }
    }

    [SerializeField]
    private Preset m_caravanOff = new Preset();

    /// <summary>
    /// The lights of the caravan, turned off when the table is back.
    /// </summary>
    public Preset Preset_CaravanOff
    {
        get { return m_caravanOff; }
    }

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
