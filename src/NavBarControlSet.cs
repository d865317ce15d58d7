using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The controls of a nav bar, shown and hidden together.
/// </summary>
public abstract class NavBarControlSet : MonoBehaviour
{
    public abstract IEnumerable<NavBarControl> AllControls
    {
        get;
    }
}
