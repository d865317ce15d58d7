namespace Fentera.EnvironmentalStates
{
    /// <summary>
    /// The looks of the caravan between runs.
    /// </summary>
    public enum EnvironmentStateCaravanType
    {
        Default,
        Storm
    }
}
