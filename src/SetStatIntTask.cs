/*
 * Base for tasks that apply the inherited int operation to one IStat<int>. OnExecute completes at
 * once for an inactive stat. For an active one, ExecuteOn reads the value, runs Operate and may
 * queue an announcement, then calls Set with a callback that finishes the task.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using System;
using UnityEngine;

public abstract class SetStatIntTask : SetIntTaskTemplate
{
    protected abstract IStat<int> Stat { get; }

    /// <summary>
    /// Constructed with true, unlike the float variant, whose parameter gets no initial value.
    /// </summary>
    [SerializeField, HideInInspector]
    public BBParameter<bool> m_announce = new BBParameter<bool>(true);

    [IncludeParseVariables, SerializeField, HideInInspector]
    public Announcement.IconData m_announceIconData = new Announcement.IconData();

    protected override void OnExecute()
    {
        if (Stat.Active)
        {
            ExecuteOn(Stat, c => OnSetComplete());
        }
        else
        {
            OnSetComplete();
        }
    }

    public void ExecuteOn(IStat<int> a_stat, Action<Agent> a_callback = null)
    {
        IStatModSource source = null;
        // The modification source is taken from the owning graph only if it implements
        // IStatModSource; otherwise null goes to Set.
        var statModSource = ownerSystem as IStatModSource;
        if (statModSource != null)
        {
            source = statModSource.StatModSource;
        }

        int oldValue = a_stat.Get();
        int newValue = Operate(oldValue);

        if (m_announce)
        {
            var announcementStat = a_stat as IAnnouncementStat<int>;
            if (announcementStat != null)
            {
                var tree = ownerSystem as EncounterTree;
                if (tree != null)
                {
                    // Computed from Operate's result before Set runs; e.g. old 5 and new 8
                    // announce a delta of 3.
                    int delta = newValue - oldValue;
                    Announcement announcement = announcementStat.GetAnnouncement(delta);
                    // Only a set sprite name that differs from the default icon overrides the
                    // announcement's icon.
                    if (!m_announceIconData.SpriteName.isNull && !m_announceIconData.SpriteName.isNone && !string.IsNullOrEmpty(m_announceIconData.SpriteName) && m_announceIconData.SpriteName != Announcement.IconData.defaultIcon)
                    {
                        announcement.Icon = m_announceIconData;
                    }
                    tree.Announcements.Page.Enqueue(announcement);
                }
            }
        }

        a_stat.Set(newValue, a_callback, source);
    }
}
