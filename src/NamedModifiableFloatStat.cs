/*
 * Gives a base, offset and multiplier stat, such as max health or a defence, its announcement
 * texts, icon and fortune titles, which NamedStat builds from the name of its object. Awake starts
 * it at zero, and Player.Init later sets it to the starting health through Init. Its event hooks
 * call back at once with an agent made from the modification, including the extra hook for plain
 * float modifications.
 */
using System;
using NodeCanvas.Framework;

/// <summary>
/// A stat of base, offset and multiplier, such as max health, whose changes are announced (as a
/// float or an integer) and made by fortune cards. It starts at 0 and its events play out at once.
/// </summary>
public class NamedModifiableFloatStat : ModifiableFloatStat, IAnnouncementStat<float>, IAnnouncementStat<int>, IFortuneStat
{
    public string AnnouncementIcon
    {
        get { return NamedStat.GetIcon(this); }
    }

    public IStringLibraryReader GetAnnouncementReader(float a_diff)
    {
        return NamedStat.GetAnnouncementReader(a_diff);
    }

    public IStringLibraryReader GetAnnouncementReader(int a_diff)
    {
        return NamedStat.GetAnnouncementReader(a_diff);
    }

    public object[] GetAnnouncementParams(float a_diff)
    {
        return NamedStat.GetAnnouncementParams(this, a_diff);
    }

    public object[] GetAnnouncementParams(int a_diff)
    {
        return NamedStat.GetAnnouncementParams(this, a_diff);
    }

    public Announcement GetAnnouncement(float a_diff)
    {
        return FloatStat.GetAnnouncement(this, a_diff);
    }

    public Announcement GetAnnouncement(int a_diff)
    {
        return IntStat.GetAnnouncement(this, a_diff);
    }

    public IStringLibraryReader GetFortuneTitle(FortuneCard.FortuneType a_type, FortuneStringLibrary a_fortuneStringLib)
    {
        return NamedStat.GetFortuneTitle(this, a_type);
    }

    public IStringLibraryReader GetName()
    {
        return NamedStat.GetName(this);
    }

    private void Awake()
    {
        // The stat holds zero until Init is called again, as Player.Init does with the starting
        // health.
        Init(new ModifiableFloat(0.0f));
    }

    protected override ModifiableFloat GetFinalValue(ModifiableFloat a_diff)
    {
        // Both sides are cast to float and summed, and the sum becomes a ModifiableFloat again on
        // return, so a value of 10 with a diff of 2 gives 12.
        return (float)Value + (float)a_diff;
    }

    protected override void TriggerModifyEvent(StatModification<ModifiableFloat> a_mod, Action<Agent> a_callback)
    {
        a_callback(Agent.Make(a_mod));
    }

    protected override void TriggerModifiedEvent(StatModification<ModifiableFloat> a_mod, Action<Agent> a_callback)
    {
        a_callback(Agent.Make(a_mod));
    }

    protected override void TriggerSimpleEvent(StatModification<ModifiableFloat> a_mod, Action<Agent> a_callback)
    {
        a_callback(Agent.Make(a_mod));
    }

    protected override void TriggerFloatEvent(StatModification<float> a_mod, Action<Agent> a_callback)
    {
        a_callback(Agent.Make(a_mod));
    }
}
