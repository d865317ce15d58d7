using UnityEngine;

/// <summary>
/// Hands the animator's root motion of each frame to whoever moves the creature with it.
/// </summary>
public class AnimatorMove : MonoBehaviour
{
    public delegate void MoveDelegate(Vector3 a_deltaPosition, Quaternion a_deltaRotation);

    public MoveDelegate OnMove;

    private void OnAnimatorMove()
    {
        Animator animator = GetComponent<Animator>();
        if (OnMove != null)
        {
            OnMove(animator.deltaPosition, animator.deltaRotation);
        }
    }
}
