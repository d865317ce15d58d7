namespace Fentera.Quality
{
    public static class QualitySettingsManager
    {
        /// <summary>
        /// The machine this build runs on; this build is the PC one.
        /// </summary>
        public static Platform GetPlatform()
        {
            return Platform.PC;
        }
    }
}
