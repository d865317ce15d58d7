/*
 * Graph action that adds the agent FixedCamera to the CardCamera singleton and ends only after the
 * camera blend finishes; with no agent it ends at once.
 */
using System.Collections;
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

[Category("Camera")]
[Name("Add Fixed Camera")]
public class AddFixedCameraTask : ActionTask<FixedCamera>
{
    protected override string info
    {
        get
        {
            return string.Format("Add FixedCamera {0}", agentInfo);
        }
    }

    protected override void OnExecute()
    {
        var fixedCamera = agentObject;

        if (fixedCamera != null)
        {
            StartCoroutine(AddFixedCamera(fixedCamera));
        }
        else
        {
            OnBlendComplete();
        }
    }

    private IEnumerator AddFixedCamera(FixedCamera a_fixedCamera) 
    {
        var cardCamera = CardCamera.Instance;

        cardCamera.Add(a_fixedCamera);
        // Waits on the blend coroutine so EndAction runs only once the blend is done.
        yield return StartCoroutine(cardCamera.WaitForBlend());

        OnBlendComplete();
    }

    private void OnBlendComplete()
    {
        EndAction();
    }
}
