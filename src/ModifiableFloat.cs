/// <summary>
/// A float worth (BaseValue + Offset) * Multiplier. A plain float converts to one with that base, no
/// offset and a multiplier of 1.
/// </summary>
public class ModifiableFloat
{
    private float m_baseValue;
    private float m_offset;
    private float m_multiplier = 1.0f;

    public ModifiableFloat(float a_baseValue)
    {
        m_baseValue = a_baseValue;
    }

    public float BaseValue
    {
        get { return m_baseValue; }
        set { m_baseValue = value; }
    }

    public float Offset
    {
        get { return m_offset; }
    }

    public float Multiplier
    {
        get { return m_multiplier; }
    }

    public void AddOffset(float a_offset)
    {
        m_offset += a_offset;
    }

    public void AddMultiplier(float a_multiplier)
    {
        m_multiplier += a_multiplier;
    }

    public static implicit operator float(ModifiableFloat a_value)
    {
        return (a_value.m_baseValue + a_value.m_offset) * a_value.m_multiplier;
    }

    public static implicit operator ModifiableFloat(float a_value)
    {
        return new ModifiableFloat(a_value);
    }
}
