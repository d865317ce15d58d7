/*
 * Exposes the card-game cameras held by the CardCamera singleton. Every getter reads
 * CardCamera.Instance on each access, so it returns the current instance's camera and throws if no
 * instance exists.
 */
using UnityEngine;

public class GameCardCameras : MonoBehaviour
{
    public FixedCamera MapCamera
    {
        get { return CardCamera.Instance.MapCamera; }
    }

    public FixedCamera RevealCamera
    {
        get { return CardCamera.Instance.RevealCamera; }
    }

    public FixedCamera WheelCamera
    {
        get { return CardCamera.Instance.WheelCamera; }
    }

    public FixedCamera PendulumCamera
    {
        get { return CardCamera.Instance.PendulumCamera; }
    }

    public FixedCamera DiceCamera
    {
        get { return CardCamera.Instance.DiceCamera; }
    }

    public FixedCamera DiceSelectCamera
    {
        get { return CardCamera.Instance.DiceSelectCamera; }
    }

    public FixedCamera DiceCardZoomCamera
    {
        get { return CardCamera.Instance.DiceCardZoomCamera; }
    }
}
