/*
 * Marks a volume with a minimum face size of 0 to 10, and draws a yellow wire box sized by its
 * local scale when selected.
 */
using UnityEngine;

namespace Fentera.GI
{
  [ExecuteInEditMode]
  public class GIVolume : MonoBehaviour
  {
    [SerializeField, Range( 0.0f, 10.0f )]
    private float m_minimumFaceSize = 0.8f;
    public float MinimumFaceSize
    {
      get { return m_minimumFaceSize; }
    }
    private void OnDrawGizmosSelected()
    {
      Gizmos.color = Color.yellow;
      Gizmos.DrawWireCube( transform.position, transform.localScale );
    }
  }
}
