using System;
using System.Collections;
using System.Collections.Generic;
using NodeCanvas.Framework;
using UnityEngine;

/// <summary>
/// The 2D interface's reveal of map slots: one after another, a beat apart, each slot's top
/// encounter is turned face up, with the camera over the map while it runs if asked.
/// </summary>
public class RevealMapLayoutSlots : MonoBehaviour
{
    [SerializeField]
    private float m_revealInterval = 0.5f;

    /// <summary>
    /// Reveals the slots, then triggers the map-reveal event if asked, then calls back.
    /// </summary>
    public IEnumerator Show(List<MapLayoutSlot> a_slots, bool a_moveCamera, bool a_triggerEvent, Action a_callback)
    {
        CardCamera camera = CardCamera.Instance;
        if (a_moveCamera)
        {
            camera.Add(camera.RevealCamera);
            yield return camera.WaitForBlend();
        }
        foreach (MapLayoutSlot slot in a_slots)
        {
            EncounterCard card = slot.TopCard as EncounterCard;
            if (card != null)
            {
                card.Revealed = true;
                card.UpdateRevealedAppearance();
            }
            yield return new WaitForSeconds(m_revealInterval);
        }
        if (a_moveCamera)
        {
            camera.Remove(camera.RevealCamera);
        }
        bool triggered = !a_triggerEvent;
        if (a_triggerEvent)
        {
            EventManager.Trigger<SimpleEventOnMapReveal>(Agent.Make(this), a_agent => triggered = true);
        }
        while (!triggered)
        {
            yield return null;
        }
        a_callback();
    }
}
