/*
 * Gives an integer stat, such as the player's gold, food or fame, its announcement texts, icon and
 * fortune titles, which NamedStat builds from the name of its object. It answers the base class's
 * event hooks by calling back at once with an agent made from the modification. Changes may be
 * announced as integers or as floats, so each announcement member has both forms.
 */
using System;
using NodeCanvas.Framework;

/// <summary>
/// An integer stat of the player's, such as gold, whose changes are announced and made by fortune
/// cards. Its events play out at once.
/// </summary>
public class NamedIntStat : IntStat, IAnnouncementStat<float>, IAnnouncementStat<int>, IFortuneStat
{
    public string AnnouncementIcon
    {
        get { return NamedStat.GetIcon(this); }
    }

    public IStringLibraryReader GetAnnouncementReader(int a_diff)
    {
        return NamedStat.GetAnnouncementReader(a_diff);
    }

    public IStringLibraryReader GetAnnouncementReader(float a_diff)
    {
        return NamedStat.GetAnnouncementReader(a_diff);
    }

    public object[] GetAnnouncementParams(int a_diff)
    {
        return NamedStat.GetAnnouncementParams(this, a_diff);
    }

    public object[] GetAnnouncementParams(float a_diff)
    {
        return NamedStat.GetAnnouncementParams(this, a_diff);
    }

    public Announcement GetAnnouncement(int a_diff)
    {
        return GetAnnouncement(this, a_diff);
    }

    public Announcement GetAnnouncement(float a_diff)
    {
        return FloatStat.GetAnnouncement(this, a_diff);
    }

    public IStringLibraryReader GetFortuneTitle(FortuneCard.FortuneType a_type, FortuneStringLibrary a_fortuneStringLib)
    {
        // The key is built from the object's name and the lowercased fortune type only, so a stat
        // named Gold gets a key beginning "fortune_gold_".
        return NamedStat.GetFortuneTitle(this, a_type);
    }

    public IStringLibraryReader GetName()
    {
        return NamedStat.GetName(this);
    }

    protected override int GetFinalValue(int a_diff)
    {
        // This is the value after the change: gold at 5 with a diff of -8 gives -3, since the sum
        // is returned as it is.
        return Value + a_diff;
    }

    protected override void TriggerModifyEvent(StatModification<int> a_mod, Action<Agent> a_callback)
    {
        a_callback(Agent.Make(a_mod));
    }

    protected override void TriggerModifiedEvent(StatModification<int> a_mod, Action<Agent> a_callback)
    {
        a_callback(Agent.Make(a_mod));
    }

    protected override void TriggerSimpleEvent(StatModification<int> a_mod, Action<Agent> a_callback)
    {
        a_callback(Agent.Make(a_mod));
    }
}
