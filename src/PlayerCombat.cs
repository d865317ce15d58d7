using System;
using UnityEngine;

/// <summary>
/// The player's fighting: the helpers that aim throws, and how far into its combo the last attack was.
/// </summary>
public class PlayerCombat : MonoBehaviour
{
    [SerializeField]
    private PlayerCombatThrowHelper m_targetHelperPrefab;
    [SerializeField]
    private PlayerCombatThrowHelper m_throwHelperPrefab;
    [SerializeField]
    private TemporaryCameraTarget m_temporaryCameraTargetPrefab;
    [SerializeField]
    private PlayerCombatFinishers m_prone = new PlayerCombatFinishers();
    [SerializeField]
    private PlayerCombatFinishers m_flurry = new PlayerCombatFinishers();

    public event Action<PlayerCombatAttack, Targetable> OnRiposteUsedEvent;
    public event Action<PlayerCombatAttack, Targetable> OnBlockBashEvent;

    private int m_lastAttack = -1;

    /// <summary>
    /// Aims a throw at one creature.
    /// </summary>
    public PlayerCombatThrowHelper TargetHelperPrefab
    {
        get { return m_targetHelperPrefab; }
    }

    /// <summary>
    /// Aims a throw at an area.
    /// </summary>
    public PlayerCombatThrowHelper ThrowHelperPrefab
    {
        get { return m_throwHelperPrefab; }
    }

    /// <summary>
    /// What the camera looks at where a throw lands.
    /// </summary>
    public TemporaryCameraTarget TemporaryCameraTargetPrefab
    {
        get { return m_temporaryCameraTargetPrefab; }
    }

    /// <summary>
    /// The finishers on a creature that has been knocked down.
    /// </summary>
    public PlayerCombatFinishers Prone
    {
        get { return m_prone; }
    }

    /// <summary>
    /// The finishers that end a flurry of blows.
    /// </summary>
    public PlayerCombatFinishers Flurry
    {
        get { return m_flurry; }
    }

    /// <summary>
    /// The next attack starts its combo from the beginning.
    /// </summary>
    public void ResetLastAttack()
    {
        m_lastAttack = -1;
    }
}
