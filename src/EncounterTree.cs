using System.Collections.Generic;
using NodeCanvas.Framework;

/// <summary>
/// The owner system of an encounter's graph. Its tasks queue their announcements on the page that
/// the encounter shows.
/// </summary>
public class EncounterTree : ITaskSystem
{
    public class AnnouncementPages
    {
        private readonly Queue<Announcement> m_page = new Queue<Announcement>();

        public Queue<Announcement> Page
        {
            get { return m_page; }
        }
    }

    private readonly AnnouncementPages m_announcements = new AnnouncementPages();

    public AnnouncementPages Announcements
    {
        get { return m_announcements; }
    }
}
