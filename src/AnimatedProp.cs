using UnityEngine;

/// <summary>
/// An animated thing in the scene, such as the table or a card, and its model.
/// </summary>
public class AnimatedProp : MonoBehaviour
{
    [SerializeField]
    private Model m_model;

    public Model Model
    {
        get { return m_model; }
    }
}
