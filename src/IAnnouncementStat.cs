/// <summary>
/// A stat whose changes are announced: the text and icon for a change of a_diff.
/// </summary>
public interface IAnnouncementStat<T>
{
    string AnnouncementIcon { get; }

    IStringLibraryReader GetAnnouncementReader(T a_diff);

    object[] GetAnnouncementParams(T a_diff);

    Announcement GetAnnouncement(T a_diff);
}
