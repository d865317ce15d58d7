/*
 * Runs ISequencable items one at a time in the order given: Next skips items whose IsValid is
 * false, starts the next valid one with Next as its completion callback, and calls the stored
 * callback once the queue is exhausted.
 */
using System;
using System.Collections.Generic;

public class Sequence
{
	public static Sequence Begin(IEnumerable<ISequencable> a_sequencables, Action a_callback)
	{
		var sequence = new Sequence();
		foreach(var sequencable in a_sequencables)
		{
			sequence.Add(sequencable);
		}
		// Set before Next because an empty or all-invalid list ends inside this call, before Begin
		// returns.
		sequence.m_callback = a_callback;
		sequence.Next();
		return sequence;
	}

	private void Add(ISequencable a_sequencable)
	{
		m_queue.Enqueue(a_sequencable);
	}

	private void Next()
	{
		m_current = null;
		if(m_queue.Count == 0)
		{
			End();
			return;
		}

		while(m_current == null &&
			m_queue.Count > 0)
		{
			var sequencable = m_queue.Dequeue();
			if(sequencable.IsValid())
			{
				m_current = sequencable;
			}
		}

		if(m_current != null)
		{
			m_current.Begin(Next);
		}
		else
		{
			End();
		}
	}

	private void End()
	{
		if(m_callback != null)
		{
			m_callback();
		}
	}

	private ISequencable m_current;
	private Action m_callback;
	private Queue<ISequencable> m_queue = new Queue<ISequencable>();
}
