// Stand-in for NGUI's UIAtlas: the sprite sheet that widgets draw from; nothing is drawn here.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
