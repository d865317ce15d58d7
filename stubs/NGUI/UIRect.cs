// Stand-in for NGUI's UIRect: the base of NGUI's widgets, with its anchor points and the pooled flag
// that this game's copy of NGUI adds.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        /// <summary>
        /// Where the anchor sits along its target, from 0 at one side to 1 at the other.
        /// </summary>
        public float relative;
    }

    /// <summary>
    /// Set while the widget's object waits in a pool.
    /// </summary>
    public bool InPool { get; set; }
}
