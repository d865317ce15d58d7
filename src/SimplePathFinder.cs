using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SimplePathFinder : MonoBehaviour
{
	SimplePathNode[] m_nodes;

	/// <summary>
	/// Collects path nodes under a_transform; must run before FindPath.
	/// </summary>
	public void FindNodes(Transform a_transform)
	{
		List<SimplePathNode> nodes = new List<SimplePathNode>();

		FindNodes(a_transform, nodes);

		m_nodes = nodes.ToArray();
	}

	private void FindNodes(Transform a_transform, List<SimplePathNode> a_nodes)
	{
		SimplePathNode node = a_transform.GetComponent<SimplePathNode>();

		if (node != null) 
		{
			a_nodes.Add(node);
		}
		else
		{
			// Children of a node are not searched.
			foreach (Transform childTransform in a_transform)
			{
				FindNodes(childTransform, a_nodes);
			}
		}
	}

	/// <summary>
	/// Uses A* to create a path between two nodes, while following the provided path rules.
	/// </summary>
	public SimplePath FindPath(SimplePathNode a_origin, SimplePathNode a_target, SimplePath.PathRules a_rules)
	{
		// Clears the parents left by the last search, since TracePath follows them.
		ResetNodes();

		return new SimplePath(a_origin, a_target, m_nodes, a_rules);
	}
	
	/// <summary>
	/// Uses A* to create a path between two nodes.
	/// </summary>
	public SimplePath FindPath(SimplePathNode a_origin, SimplePathNode a_target)
	{
		ResetNodes();

		return new SimplePath(a_origin, a_target, m_nodes);
	}

	private void ResetNodes()
	{
		foreach (var node in m_nodes)
		{
			node.Parent = null;
		}
	}
}
