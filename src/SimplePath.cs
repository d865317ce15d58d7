/*
 * Finds a route between two grid nodes by a greedy search: from the origin it scores the
 * orthogonal neighbours of the current node, steps to the cheapest by FScore and repeats until the
 * target is reached or no neighbour is usable. Cost and parent state is written onto the
 * SimplePathNode components themselves, so parents must be cleared between searches. Parent links
 * are then followed back from the target, which leaves m_path in target-to-origin order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class SimplePath
{
	/// <summary>
	/// The default value has every flag false: walls block, and the player and spices are not
	/// avoided.
	/// </summary>
	public struct PathRules
    {
		public bool AvoidSpices;
		public bool AvoidPlayer;
		public bool IgnoreWalls;
    }

	private List<SimplePathNode> m_openList = new List<SimplePathNode>();
	private List<SimplePathNode> m_closedList = new List<SimplePathNode>();
	
	private SimplePathNode[] m_grid;

	private SimplePathNode m_target;

	private int m_gCost = 1;

	private bool m_successful = false;

	private List<SimplePathNode> m_path = new List<SimplePathNode>();

	PathRules m_currentRules;

	public SimplePath(SimplePathNode a_origin, SimplePathNode a_target, SimplePathNode[] a_grid, PathRules a_rules)
    {
		GeneratePath(a_origin, a_target, a_grid, a_rules);
	}

	public SimplePath(SimplePathNode a_origin, SimplePathNode a_target, SimplePathNode[] a_grid)
	{
		GeneratePath(a_origin, a_target, a_grid, new PathRules());
	}

	public int Distance
    {
		get
        {
			// Counts steps rather than nodes: a path holding target and origin gives 1.
			return m_path.Count - 1;
        }
    }

	public SimplePathNode Target { get { return m_target; } }

	public bool Successful { get { return m_successful; } set { m_successful = value; } }
	
	public List<SimplePathNode> Nodes { get { return m_path; } }

	void GeneratePath(SimplePathNode a_origin, SimplePathNode a_target, SimplePathNode[] a_grid, PathRules a_rules)
    {
		m_currentRules = a_rules;
		m_grid = a_grid;
		m_target = a_target;
		m_successful = true;

		//generate closed list
		AddToClosedList(a_origin);

		//closed list has been generated, trace back the path
		m_path.Add(m_target);
		TracePath(m_target);
	}

	void AddToClosedList(SimplePathNode a_node)
    {
		m_closedList.Add(a_node);

		if (a_node != m_target)
		{
			//generate list of adjacent nodes, and knock out the ones that are invalid immediately
			List<SimplePathNode> adjacentNodes = new List<SimplePathNode>
			{
				GetNode(new Vector2(a_node.GridPosition.x, a_node.GridPosition.y - 1)),
				GetNode(new Vector2(a_node.GridPosition.x, a_node.GridPosition.y + 1)),
				GetNode(new Vector2(a_node.GridPosition.x - 1, a_node.GridPosition.y)),
				GetNode(new Vector2(a_node.GridPosition.x + 1, a_node.GridPosition.y))
			};

			// Neighbours off the grid, already closed or rejected by the rules are dropped; the
			// rest get a parent and scores.
			for (int i = adjacentNodes.Count - 1; i >= 0; i--)
			{
				var adjacentNode = adjacentNodes[i];

				if (adjacentNode == null ||
					m_closedList.Contains(adjacentNode) ||
					!RuleCheck(a_node, adjacentNode))
				{
					adjacentNodes.RemoveAt(i);
				}
				else
				{
					ExamineAdjacentNode(adjacentNode, a_node);
				}
			}

			SimplePathNode cheapest = null;
			foreach (var node in adjacentNodes)
			{
				// Only this node's own neighbours are compared, not the whole open list; with <= a
				// tie goes to the later one, so x+1 beats x−1, y+1 and y−1.
				if (cheapest == null || node.FScore <= cheapest.FScore)
				{
					cheapest = node;
				}
			}

			if (cheapest != null)
			{
				m_openList.Remove(cheapest);
				AddToClosedList(cheapest);
			}
			else
			{
				// A dead end stops the search with no backtracking.
				m_successful = false;
			}
		}
	}

	private bool RuleCheck(SimplePathNode a_currentNode, SimplePathNode a_adjacentNode)
	{
		MapLayoutSlot currentSlot = a_currentNode.GetComponent<MapLayoutSlot>();
		MapLayoutSlot adjacentSlot = a_adjacentNode.GetComponent<MapLayoutSlot>();

		if (!m_currentRules.IgnoreWalls && currentSlot.WallBetween(adjacentSlot))
		{
			return false;
		}

		// The rules apply to the target too, so AvoidSpices makes a target holding a spice
		// unreachable.
		if (m_currentRules.AvoidPlayer && Map.Instance.PlayerCounter.CurrentSlot == adjacentSlot)
        {
			return false;
        }

		if (m_currentRules.AvoidSpices && adjacentSlot.Spices.Count > 0)
		{
			return false;
		}

		return true;
	}

	void ExamineAdjacentNode(SimplePathNode a_node, SimplePathNode a_parent)
    {
		if (!m_openList.Contains(a_node))
        {
			AddToOpenList(a_node, a_parent);
		}
        else
        {
			// A node already open is re-parented only if going through this parent is cheaper.
			int gCost = a_parent.GCost + m_gCost;

			if (gCost < a_node.GCost)
            {
				SetParent(a_node, a_parent);
            }
		}
    }

	void AddToOpenList(SimplePathNode a_node, SimplePathNode a_parent)
	{
		SetParent(a_node, a_parent);
		m_openList.Add(a_node);
	}

	void SetParent(SimplePathNode a_node, SimplePathNode a_parent)
	{
		a_node.Parent = a_parent;
		a_node.GCost = a_parent.GCost + m_gCost;
		// The heuristic is the squared distance rounded up: target (4,1) and node (1,0) give 9 + 1
		// = 10.
		a_node.HScore = Mathf.CeilToInt((m_target.GridPosition - a_node.GridPosition).sqrMagnitude);
	}

	SimplePathNode GetNode(Vector2 a_gridPosition)
    {
		return m_grid.FirstOrDefault(n => n.GridPosition == a_gridPosition);
	}

	void TracePath(SimplePathNode a_node)
	{
		// A target with no parent leaves m_path holding only the target, so Distance is 0.
		if (a_node.Parent != null)
		{
			m_path.Add(a_node.Parent);
			TracePath(a_node.Parent);
		}
	}
}
