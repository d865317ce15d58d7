using System.Collections;

/// <summary>
/// A transition that dealing code runs through: its waits, which a skip cuts short, and whether it
/// may go on.
/// </summary>
public interface ITransition
{
    bool Skip { get; }

    IEnumerator WaitForSeconds(float a_time);

    bool CanProceed { get; }
}
