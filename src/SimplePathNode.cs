/*
 * Holds a node's grid cell plus the per-search state SimplePath writes: parent link, cost from the
 * origin and heuristic, summed in FScore to choose each step. This state persists between
 * searches; SimplePathFinder clears only Parent.
 */
using UnityEngine;

public class SimplePathNode : MonoBehaviour
{
	[SerializeField] Vector2 m_gridPosition;
	public Vector2 GridPosition 
	{ 
		get
        {
			return m_gridPosition;
        }
		set
        {
			m_gridPosition = value;
        }
	}
	
	private SimplePathNode m_parent;
	public SimplePathNode Parent 
	{
		get
		{
			return m_parent;
		}
		set
		{
			m_parent = value;
		}
	}

	private int m_gCost = 0;
	public int GCost
    {
		get
        {
			return m_gCost;
        }
		set
        {
			m_gCost = value;
        }
    }

	private int m_hScore = 0;
	public int HScore
	{
		get
		{
			return m_hScore;
		}
		set
		{
			m_hScore = value;
		}
	}
	public int FScore { get { return m_gCost + m_hScore; } }
}
