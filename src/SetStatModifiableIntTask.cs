/*
 * Applies the inherited Operate to one part of a modifiable int stat (its base, offset or
 * multiplier, chosen by Modifiable) and can queue an announcement on the owning encounter tree.
 * Subclasses supply the stat and its display name. OnExecute picks the path only while the stat is
 * active. Each path takes its mod source from the owner system, reads the old overall value, sets
 * the part, and passes a callback that completes the task.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using System;
using UnityEngine;

/// <summary>
/// Applies the operation to the base, offset or multiplier of a modifiable int stat, the
/// int twin of SetStatModifiableFloatTask.
/// Announcements are based on the change in the overall value.
/// </summary>
public abstract class SetStatModifiableIntTask : SetModifiableIntTaskTemplate
{
    protected abstract IModifiableIntStat Stat { get; }

    protected abstract string StatName { get; }

    [SerializeField, HideInInspector]
    public BBParameter<bool> m_announce = new BBParameter<bool>();

    [IncludeParseVariables, SerializeField, HideInInspector]
    public Announcement.IconData m_announceIconData = new Announcement.IconData();

    /// <summary>
    /// Names the part being changed. A StatName of X reads "X Offset" or "X Multiplier", and the
    /// base adds no suffix.
    /// </summary>
    public override string ValueAString
    {
        get {
            string result = StatName;
            if (Modifiable == ModifiableType.Offset)
            {
                result += " Offset";
            }
            else if (Modifiable == ModifiableType.Multiplier)
            {
                result += " Multiplier";
            }
            return result;
        }
    }

    protected override void OnExecute()
    {
        // An inactive stat is left untouched and the task completes at once.
        if (Stat.Active)
        {
            switch (Modifiable)
            {
                case ModifiableType.Base:
                    ExecuteOnBase(Stat, c => OnSetComplete());
                    break;
                case ModifiableType.Offset:
                    ExecuteOnOffset(Stat, c => OnSetComplete());
                    break;
                case ModifiableType.Multiplier:
                    ExecuteOnMultiplier(Stat, c => OnSetComplete());
                    break;
                default:
                    throw new System.NotSupportedException();
            }
        }
        else
        {
            OnSetComplete();
        }
    }

    public void ExecuteOnBase(IModifiableIntStat a_stat, Action<Agent> a_callback = null)
    {
        IStatModSource source = null;
        // When the owner system is not an IStatModSource, source stays null and is passed on as
        // null.
        var statModSource = ownerSystem as IStatModSource;
        if (statModSource != null)
        {
            source = statModSource.StatModSource;
        }

        int oldValue = a_stat.Get();
        int valueToSet = Operate(oldValue);

        // The base path announces before setting, because the new overall value is the computed
        // value itself.
        if (m_announce)
        {
            Announce(a_stat, valueToSet, oldValue);
        }

        a_stat.Set(valueToSet, a_callback, source);
    }

    public void ExecuteOnOffset(IModifiableIntStat a_stat, Action<Agent> a_callback = null)
    {
        IStatModSource source = null;
        var statModSource = ownerSystem as IStatModSource;
        if (statModSource != null)
        {
            source = statModSource.StatModSource;
        }

        int oldValue = a_stat.Get();
        // Operate works on the current offset, not on the overall value.
        a_stat.SetOffset(Operate(a_stat.GetOffset()), a_callback, source);

        // The overall value changes only indirectly here, so it is read back after the offset is
        // set.
        if (m_announce)
        {
            Announce(a_stat, a_stat.Get(), oldValue);
        }
    }

    public void ExecuteOnMultiplier(IModifiableIntStat a_stat, Action<Agent> a_callback = null)
    {
        IStatModSource source = null;
        var statModSource = ownerSystem as IStatModSource;
        if (statModSource != null)
        {
            source = statModSource.StatModSource;
        }

        int oldValue = a_stat.Get();
        // The operation acts on the current multiplier. For example, 2 with Multiply 3 becomes 6.
        a_stat.SetMultiplier(Operate(a_stat.GetMultiplier()), a_callback, source);

        if (m_announce)
        {
            Announce(a_stat, a_stat.Get(), oldValue);
        }
    }

    private void Announce(IModifiableIntStat a_stat, int a_newValue, int a_oldValue)
    {
        var announcementStat = a_stat as IAnnouncementStat<int>;
        // Nothing is announced unless the stat implements IAnnouncementStat<int> and the owner is
        // an EncounterTree.
        if (announcementStat != null)
        {
            var tree = ownerSystem as EncounterTree;
            if (tree != null)
            {
                // For example, an old value of 10 and a new one of 7 give a delta of -3.
                int delta = a_newValue - a_oldValue;
                Announcement announcement = announcementStat.GetAnnouncement(delta);
                // The configured icon replaces the announcement's own icon only when its sprite
                // name is set, is not none, is not empty and is not the default icon.
                if (!m_announceIconData.SpriteName.isNull && !m_announceIconData.SpriteName.isNone && !string.IsNullOrEmpty(m_announceIconData.SpriteName) && m_announceIconData.SpriteName != Announcement.IconData.defaultIcon)
                {
                    announcement.Icon = m_announceIconData;
                }
                tree.Announcements.Page.Enqueue(announcement);
            }
        }
    }
}
