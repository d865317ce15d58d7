/*
 * Declares an empty component with no members or behaviour of its own.
 */
using UnityEngine;
using Fentera.Quality;

namespace Fentera.Graphics
{
  public class DisableOnLowQuality : MonoBehaviour { }
}
