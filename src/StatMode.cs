/// <summary>
/// How a stat takes a set: at once, or queued until ApplyQueue.
/// </summary>
public enum StatMode
{
    Direct,
    Queue,
}
