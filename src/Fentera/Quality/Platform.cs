namespace Fentera.Quality
{
    /// <summary>
    /// The machines the game is tuned for.
    /// </summary>
    public enum Platform
    {
        PC,
        Switch,
        PS4,
        PS4Pro,
        PS4Pro_1080,
        XboxOne,
        XboxOneS,
        XboxOneScorpio
    }
}
