/*
 * Picks unrevealed encounter cards on the map and reveals them through the UI as a NodeCanvas
 * action. OnExecute gathers candidate slots into m_slots. A candidate's top card is an unrevealed
 * EncounterCard, it is not the last selected slot, and it is reachable by path when that check is
 * on. The optional condition then narrows the list, with each slot as its agent. If any slots
 * remain, the RevealCards coroutine orders or shuffles them, trims them to m_numCards unless m_all
 * is set, and passes them to the reveal UI, whose callback OnRevealComplete records the cards and
 * ends the action. The task also exposes its condition for editor assignment and merges that
 * condition's keywords with its own.
 */
using NodeCanvas.Framework;
using NodeCanvas.Framework.Internal;
using ParadoxNotion.Design;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Name("Reveal Map"), Category("Map")]
public class RevealMapTask : ActionTask, IKeywordOwner, ITaskAssignable<ConditionTask>
{
    /// <summary>
    /// When true the count limit is ignored and every candidate slot is revealed.
    /// </summary>
    [SerializeField, HideInInspector]
    public BBParameter<bool> m_all;

    /// <summary>
    /// Maximum number of slots to reveal when m_all is false; zero or a negative value applies no
    /// limit at all (see RevealCards).
    /// </summary>
    [SerializeField, HideInInspector]
    public BBParameter<int> m_numCards;


    [SerializeField, HideInInspector]
    public BBParameter<bool> m_sort;



    /// <summary>
    /// Forwarded as is to the reveal UI; defaults to true.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    public BBParameter<bool> m_moveCamera = new BBParameter<bool>(true);


    /// <summary>
    /// When true, slots with no actionable path from the last selected slot are not candidates.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    public BBParameter<bool> m_checkPath;


    /// <summary>
    /// Optional per-slot filter, evaluated with each candidate slot as the agent; a ConditionList
    /// is also walked for labels and keywords.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    public ConditionTask m_condition;

    /// <summary>
    /// Blackboard list that receives a CardLink for each revealed card; entries are appended to
    /// whatever the list already holds.
    /// </summary>
    [SerializeField, HideInInspector]
    public BBParameter<List<CardLink>> m_bbRevealedCards = new();

    /// <summary>
    /// Forwarded as is to the reveal UI; defaults to true.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    public BBParameter<bool> m_triggerOnMapRevealEvent = new BBParameter<bool>(true);

    /// <summary>
    /// Working list shared by OnExecute, RevealCards and OnRevealComplete across the coroutine and
    /// callback, holding the slots of the current run.
    /// </summary>
    private List<MapLayoutSlot> m_slots = new();


    protected override string info
    {
        get
        {
            // Node summary; the condition's labels, if any, follow on a new line in italics.
            string info = (bool)m_all ? "Reveal All Map Slots" : "Reveal " + m_numCards + " Map Slots";

            if (m_condition != null)
            {
                info += "\n<i>" + GetConditionInfo(m_condition) + "</i>";
            }

            return info;

        }
    }

    protected sealed override void OnExecute()
    {
        // Cleared so slots from a previous execution do not carry over.
        m_slots.Clear();

        Map map = Map.Instance;

        MapLayoutSlot lastSelectedSlot = map.LastSelectedSlot;

        foreach (MapLayoutSlot slot in map.MapLayout.Slots)
        {
            // Empty slots are skipped before TopCard is read.
            if (slot.Cards.Count > 0)
            {
                EncounterCard card = slot.TopCard as EncounterCard;

                // Only face-down encounter cards qualify, and the slot the player last selected is
                // never a candidate.
                if (card != null
                    && card.Revealed == false
                    && slot != map.LastSelectedSlot)
                {

                    if (m_checkPath.value == true)
                    {
                        //- make sure the player can route to it
                        PathResult findPathResult = map.FindActionablePath(lastSelectedSlot.SimplePathNode, slot.SimplePathNode);
                        // An unreachable slot is dropped and the scan moves on to the next slot.
                        if (findPathResult.Successful == false)
                        {
                            continue;
                        }
                    }

                    m_slots.Add(slot);
                }
            }
        }



        //- if a condition has been applied then filter the slots down
        if (m_condition != null)
        {

            // Iterating backwards lets RemoveAt drop entries without shifting the indices still to
            // be visited.
            for (int i = m_slots.Count - 1; i >= 0; i--)
            {
                MapLayoutSlot slot = m_slots[i];
                if (m_condition.CheckCondition(NodeCanvas.Framework.Agent.Make(slot), blackboard, nestedBlackboards) == false)
                {
                    m_slots.RemoveAt(i);
                }

            }
        }



        // The reveal ends the action from its callback; with nothing to reveal the action succeeds
        // immediately.
        if (m_slots.Count > 0)
        {
            StartCoroutine(RevealCards());
        }
        else
        {
            EndAction(true);
        }

    }


    private System.Collections.IEnumerator RevealCards()
    {
        Map map = Map.Instance;

        if (m_sort)
        {
            //- sort by distance from last selected slot, so the closer cards pop in first
            MapLayoutSlot lastSelectedSlot = map.LastSelectedSlot;
            // Ordering happens before trimming, so with a limit of 2 the two nearest slots are
            // kept; each distance comes from a fresh path search.
            m_slots = m_slots.OrderBy(s => map.FindActionablePath(lastSelectedSlot.SimplePathNode, s.SimplePathNode).Distance).ToList();
        }
        else
        {
            // Without sorting, a limit keeps a random subset of the candidates.
            m_slots.Shuffle();
        }

        if (!m_all.value)
        {
            // Example: 5 candidates and m_numCards 2 give numExtras 3, so RemoveRange(2, 3) keeps
            // the first two.
            int numExtras = m_slots.Count - m_numCards.value;

            // No trimming when the limit is zero or less, or when there are no more candidates
            // than the limit.
            if (m_numCards.value > 0 && numExtras > 0)
            {
                m_slots.RemoveRange(m_numCards.value, numExtras);
            }
        }

        // The coroutine waits on the UI's own coroutine; the UI invokes OnRevealComplete when
        // done.
        yield return StartCoroutine(UI2D.Instance.RevealMapLayoutSlots.Show(m_slots, m_moveCamera.value, m_triggerOnMapRevealEvent.value, OnRevealComplete));
    }

    void OnRevealComplete()
    {
        // With no bound list, recording is skipped but the action still ends below.
        if (m_bbRevealedCards != null && m_bbRevealedCards.value != null)
        {
            for (int i = 0; i < m_slots.Count; i++)
            {
                MapLayoutSlot slot = m_slots[i];
                // Each slot's top card is read again after the reveal; non-encounter cards are not
                // recorded.
                EncounterCard card = slot.TopCard as EncounterCard;
                if (card != null)
                {
                    m_bbRevealedCards.value.Add(new CardLink(card));
                }
            }
        }


        //- always succeed (regardless of if any cards were found to reveal because it might be needed to trigger pending quests)
        EndAction(true);
    }




    /// <summary>
    /// Builds the node label for a condition. Condition lists are handled recursively, so each
    /// child adds its own lines. Only map-slot conditions supply text; any other condition type
    /// yields an empty string.
    /// </summary>
    string GetConditionInfo(ConditionTask a_condition)
    {
        string conditionLabel = string.Empty;
        if (a_condition != null)
        {
            //- see if this is a condition list
            ConditionList list = a_condition as ConditionList;
            if (list != null)
            {
                //- traverse the children
                foreach (ConditionTask condition in list.conditions)
                {
                    // The first non-empty label is taken as is; later ones are appended after a
                    // newline.
                    if (string.IsNullOrEmpty(conditionLabel))
                    {
                        conditionLabel = GetConditionInfo(condition);
                    }
                    else
                    {
                        conditionLabel += "\n" + GetConditionInfo(condition);
                    }
                }
            }
            else
            {
                ConditionTaskMapLayoutSlot mapSlotCondition = a_condition as ConditionTaskMapLayoutSlot;

                if (mapSlotCondition != null)
                {
                    string conditionValue = mapSlotCondition.summaryInfo;

                    if (!string.IsNullOrEmpty(conditionValue))
                    {
                        if (string.IsNullOrEmpty(conditionLabel))
                        {
                            conditionLabel = conditionValue;
                        }
                        else
                        {
                            conditionLabel += "\n" + conditionValue;
                        }
                    }
                }
            }
        }

        // Collapses the doubled newline left when a child adds an empty label, e.g. A, blank, B
        // becomes A then B on consecutive lines.
        conditionLabel = conditionLabel.Replace("\n\n", "\n");

        return conditionLabel;
    }



    //-- IKeywordOwner Implementation -------------------------------------------------------------------------
    public IEnumerable<Keyword> Keywords
    {
        get
        {
            // MapReveal is always yielded first. Keywords from the condition follow, or, for a
            // condition list, from each child that owns keywords.
            yield return Keyword.MapReveal;

            if (m_condition != null)
            {
                ConditionList conditionList = m_condition as ConditionList;
                if (conditionList != null)
                {
                    foreach (ConditionTask condition in conditionList.conditions)
                    {
                        IKeywordOwner keywordOwner = condition as IKeywordOwner;
                        if (keywordOwner != null)
                        {
                            foreach (Keyword keyword in keywordOwner.Keywords)
                            {
                                yield return keyword;
                            }
                        }
                    }
                }
                else
                {
                    IKeywordOwner keywordOwner = m_condition as IKeywordOwner;
                    if (keywordOwner != null)
                    {
                        foreach (Keyword keyword in keywordOwner.Keywords)
                        {
                            yield return keyword;
                        }
                    }
                }
            }
        }
    }



    //-- ITaskAssignable Implementation -------------------------------------------------------------------------
    public Task task
    {
        get { return m_condition; }
        // A non-null task that is not a ConditionTask makes this cast throw InvalidCastException.
        set { m_condition = (ConditionTask)value; }
    }

    public System.Collections.Generic.IEnumerable<Task> Tasks
    {
        // Yields the condition itself, then whatever GetTasks returns for it; yields nothing when
        // no condition is set.
        get { if (m_condition != null) { yield return m_condition; foreach (Task t in GetTasks(m_condition)) { yield return t; } } }
    }
}
