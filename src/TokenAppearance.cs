using UnityEngine;

/// <summary>
/// How a token or shard looks on a card: the model made on the card.
/// </summary>
public class TokenAppearance : MonoBehaviour
{
    [SerializeField]
    private Model m_modelPrefab;

    public Model ModelPrefab
    {
        get { return m_modelPrefab; }
    }
}
