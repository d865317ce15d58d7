// Stand-in for the GoKit tween plug-in's ease types and their functions. An ease function takes the
// elapsed time t, the start value b, the change c and the duration d.
using System;

public enum GoEaseType
{
    Linear,
    SineInOut,
    QuintInOut,
    Punch
}

public static class GoTweenUtils
{
    public static Func<float, float, float, float, float> easeFunctionForType(GoEaseType a_easeType)
    {
        switch (a_easeType)
        {
            case GoEaseType.SineInOut:
                return (t, b, c, d) => -c * 0.5f * ((float)Math.Cos(Math.PI * t / d) - 1f) + b;
            case GoEaseType.QuintInOut:
                return (t, b, c, d) =>
                {
                    t /= d * 0.5f;
                    if (t < 1f)
                    {
                        return c * 0.5f * t * t * t * t * t + b;
                    }
                    t -= 2f;
                    return c * 0.5f * (t * t * t * t * t + 2f) + b;
                };
            case GoEaseType.Punch:
                return (t, b, c, d) => t >= d ? b : b + c * (float)(Math.Pow(2.0, -10.0 * t / d) * Math.Sin(2.0 * Math.PI * t / (0.3 * d)));
            default:
                return (t, b, c, d) => c * t / d + b;
        }
    }
}
