using System;
using UnityEngine;

/// <summary>
/// The 3D interface's close view of a card: the card is held up until the player confirms it with the
/// select button, then the zoom's confirm action takes it.
/// </summary>
public class CardZoom : MonoBehaviour
{
    public class ZoomData
    {
        public Card Card;
        public Action<Card> ConfirmAction;
    }

    private ZoomData m_current;

    public void Zoom(ZoomData a_data)
    {
        m_current = a_data;
        a_data.Card.transform.parent = transform;
        a_data.Card.transform.localPosition = Vector3.zero;
    }

    private void OnEnable()
    {
        UIInputManager.OnInputButton += OnInputButton;
    }

    private void OnDisable()
    {
        UIInputManager.OnInputButton -= OnInputButton;
    }

    private void OnInputButton(InputButton a_button)
    {
        if (a_button == InputButton.Select && m_current != null)
        {
            ZoomData confirmed = m_current;
            m_current = null;
            confirmed.ConfirmAction(confirmed.Card);
        }
    }
}
