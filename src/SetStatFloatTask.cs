/*
 * Base for tasks that apply the inherited float operation to one IStat<float>. OnExecute completes
 * at once for an inactive stat. For an active one, ExecuteOn reads the value, runs Operate and may
 * queue an announcement, then calls Set with a callback that finishes the task.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using System;
using UnityEngine;

public abstract class SetStatFloatTask : SetFloatTaskTemplate
{
    protected abstract IStat<float> Stat { get; }

    [SerializeField, HideInInspector]
    public BBParameter<bool> m_announce = new BBParameter<bool>();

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

    public void ExecuteOn(IStat<float> a_stat, Action<Agent> a_callback = null)
    {
        IStatModSource source = null;
        // The owning graph supplies the modification source only when it implements
        // IStatModSource; otherwise Set receives null.
        var statModSource = ownerSystem as IStatModSource;
        if (statModSource != null)
        {
            source = statModSource.StatModSource;
        }

        float oldValue = a_stat.Get();
        float newValue = Operate(oldValue);

        if (m_announce)
        {
            var announcementStat = a_stat as IAnnouncementStat<float>;
            if (announcementStat != null)
            {
                var tree = ownerSystem as EncounterTree;
                if (tree != null)
                {
                    // The delta uses the computed value, not whatever the stat holds after Set;
                    // old 10 and new 7 give -3.
                    float delta = newValue - oldValue;
                    Announcement announcement = announcementStat.GetAnnouncement(delta);
                    // The configured icon replaces the announcement's own only when a non-default
                    // sprite name is actually set.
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
