namespace Fentera.EnvironmentalStates
{
    /// <summary>
    /// The weather and light a challenge's levels are played in.
    /// </summary>
    public enum EnvironmentStateType
    {
        Default,
        Storm
    }
}
