/*
 * Scrolls a credits view each frame, automatically after a delay or manually with the right stick,
 * and stops at the ends of the content. Hovering its selectable or a card in its container, or
 * being enabled when it has neither, starts a countdown, and auto-scroll turns on when the
 * countdown drops below zero. Stick input replaces the speed and cancels auto-scroll, and pressing
 * the scroll bar cancels it too. When this frame's step would pass the content limit no movement
 * is applied, and if auto-scrolling the completion callback fires once.
 */
using InControl;
using UnityEngine;

public class CreditsControls : MonoBehaviour
{
    public delegate void OnAutoScrollCompleteHandler();

    private enum Constrain
    {
        Inside,
        Outside,
    }

    [SerializeField]
    private Transform m_contents;

    /// <summary>
    /// Inside adds a second limit test based on the clip height minus softness; Outside limits only
    /// by the content height.
    /// </summary>
    [SerializeField]
    private Constrain m_constrain;

    [SerializeField]
    private UISelectable m_selectable;

    [SerializeField]
    private CardContainer m_cardContainer;

    [SerializeField]
    private UIScrollView m_scrollView;

    [SerializeField]
    private float m_autoScrollSpeed;

    [SerializeField]
    private float m_scrollSpeed;

    [SerializeField]
    private float m_autoScrollDelay;

    /// <summary>
    /// Seconds left before auto-scroll starts; at zero or below no countdown is running.
    /// </summary>
    private float m_timer;

    private bool m_autoScroll;
    private Vector2 m_initialOffset;
    private OnAutoScrollCompleteHandler m_onAutoScrollComplete = null;
    private bool m_scrollContents = false;

    private bool m_allowManualScrolling = true;

    public float AutoScrollDelay
    {
        get
        {
            return m_autoScrollDelay;
        }
    }

    public OnAutoScrollCompleteHandler OnAutoScrollComplete
    {
        get
        {
            return m_onAutoScrollComplete;
        }

        set
        {
            m_onAutoScrollComplete = value;
        }
    }

    public bool AllowManualScrolling
    {
        set
        {
            m_allowManualScrolling = value;
        }
    }

    public bool ScrollContents
    {
        set
        {
            m_scrollContents = value;
        }
    }

    void Awake()
    {
        if(m_selectable != null)
        {
            m_selectable.OnHoverEvent += OnSelected;
        }
        else if(m_cardContainer != null)
        {
            m_cardContainer.OnCardHoveredEvent += OnCardSelected;
        }

        if(m_scrollView.verticalScrollBar != null)
        {
            m_scrollView.verticalScrollBar.onPressed += OnScrollBarPressed;
        }
    }

    void Start()
    {
        // Captured once in Start and added into every position calculation in Update.
        m_initialOffset = m_scrollView.panel.transform.localPosition;
    }

    void OnEnable()
    {
        // Each enable stops auto-scroll and resets the view; with no selectable or card container
        // the countdown starts at once.
        m_autoScroll = false;
        m_scrollView.ResetPosition();

        if (m_selectable == null && m_cardContainer == null)
        {
            OnSelected(null, true);
        }
    }

    public void ResetScrollView()
    {
        if (m_scrollView != null)
        {
            m_scrollView.ResetPosition();
        }
    }

    void Update()
    {
        if(m_timer > 0.0f)
        {
            // Counts down in unscaled real time, so it keeps running while game time is paused.
            m_timer -= RealTime.deltaTime;
            // The test is strictly below zero, so a timer that lands exactly on 0 stops counting
            // without starting auto-scroll.
            if(m_timer < 0.0f)
            {
                m_autoScroll = true;
            }
        }

        // get the scroll speed
        float scrollSpeed = 0.0f;

        if (m_autoScroll)
        {
            scrollSpeed = m_autoScrollSpeed;
        }

        InputDevice inputDevice = InputManager.ActiveDevice;

        // override the speed with some manual controlled input
        if (m_allowManualScrolling && inputDevice != null)
        {
            float rightStickY = inputDevice.RightStick.Y;
            if (rightStickY != 0.0f)
            {
                // Example: a stick Y of 0.5 with a scroll speed of 10 gives -5, which raises
                // position.y below; manual input also cancels auto-scroll.
                scrollSpeed = -m_scrollSpeed * rightStickY;
                if (m_autoScroll)
                {
                    m_autoScroll = false;
                }
            }
        }

        // contstrain the motion to be within the contents
        bool pastContentLimit = false;
        Vector2 offset = Vector2.zero;
        if(m_constrain == Constrain.Inside)
        {
            // Example: a clip height of 400 with a vertical softness of 20 gives an offset of 380,
            // which is subtracted from the position.
            offset.y = m_scrollView.panel.baseClipRegion.w - m_scrollView.panel.clipSoftness.y;
        }

        // Position is tested after subtracting this frame's speed, before the frame-time scaling
        // applied further down.
        Vector2 position = m_scrollView.panel.clipOffset + m_initialOffset + m_scrollView.panel.clipSoftness - offset;
        position.y -= scrollSpeed;

        if(m_constrain == Constrain.Inside)
        {
            // Past the limit when the distance reaches the content height, or, for Inside only,
            // when offset.y plus position.y is above zero.
            if(Mathf.Abs(position.y) >= m_scrollView.bounds.size.y || offset.y + position.y > 0.0f)
            {
                pastContentLimit = true;
            }
        }
        else
        {    
            if(Mathf.Abs(position.y) >= m_scrollView.bounds.size.y)
            {
                pastContentLimit = true;
            }
        }

        // apply the movement
        if (!pastContentLimit)
        {
            // Scales speed against a 60 frames per second reference: at 60 fps the factor is 1 and
            // at 30 fps it is 2.
            scrollSpeed *= UnityEngine.Time.unscaledDeltaTime * 60;
            if (m_scrollContents)
            {
                m_contents.transform.Translate(new Vector3(0.0f, scrollSpeed, 0.0f));
            }
            else
            {
                m_scrollView.MoveRelative(Vector3.up * scrollSpeed);
            }
        }
        else
        {
            // The callback fires once, because auto-scroll is switched off here; manual input that
            // reaches the limit simply stops moving.
            if (m_autoScroll)
            {
                m_autoScroll = false;
                if (m_onAutoScrollComplete != null)
                    m_onAutoScrollComplete();
            }
        }
    }

    private void OnSelected(UISelectable a_selectable, bool a_selected)
    {
        if(a_selected)
        {
            // Deselection does not cancel the countdown, and each new hover restarts it from the
            // full delay.
            m_timer = m_autoScrollDelay;
        }
    }

    private void OnCardSelected(CardContainer a_container, Card a_card, bool a_selected)
    {
        OnSelected(a_card.Selectable, a_selected);
    }

    private void OnScrollBarPressed()
    {
        m_autoScroll = false;
    }
}
