using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stacks of menus, one for each priority. Pushing a menu hides the one below it and popping
/// shows that one again; both are refused while a menu of that stack is still in transition. Game
/// time stops while a menu that pauses the game is on a stack.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public enum StackPriority
    {
        Primary,
        Dialogue
    }

    private static MenuManager m_instance;
    public static MenuManager Instance { get { return m_instance; } }

    [SerializeField]
    private Transform m_dialogueRoot;
    [SerializeField]
    private Transition m_loadSpinner;
    [SerializeField]
    private Menu m_mapMenu;
    [SerializeField]
    private Menu m_modConfigMenu;
    [SerializeField]
    private Menu m_scoreMenu;

    private readonly EndRunMenuManager m_endRunMenuManager = new EndRunMenuManager();
    [SerializeField]
    private PauseMenuManager m_pauseMenuManager;

    private readonly Dictionary<StackPriority, List<Menu>> m_stacks = new Dictionary<StackPriority, List<Menu>>();
    private readonly List<Menu> m_popped = new List<Menu>();

    public Transform DialogueRoot
    {
        get { return m_dialogueRoot; }
    }

    public Transition LoadSpinner
    {
        get { return m_loadSpinner; }
    }

    public Menu MapMenu
    {
        get { return m_mapMenu; }
    }

    public Menu ScoreMenu
    {
        get { return m_scoreMenu; }
    }

    public EndRunMenuManager EndRunMenuManager
    {
        get { return m_endRunMenuManager; }
    }

    /// <summary>
    /// The warning that a save uses mods.
    /// </summary>
    public Menu ModConfigMenu
    {
        get { return m_modConfigMenu; }
    }

    public PauseMenuManager PauseMenuManager
    {
        get { return m_pauseMenuManager; }
    }

    public bool IsTransitioning
    {
        get
        {
            foreach (StackPriority priority in m_stacks.Keys)
            {
                if (IsStackTransitioning(priority))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Whether a menu that pauses the game is on a stack.
    /// </summary>
    public bool Paused
    {
        get
        {
            foreach (List<Menu> stack in m_stacks.Values)
            {
                if (stack.Exists(a_menu => a_menu.PausesGame))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool Push(Menu a_menu)
    {
        if (IsStackTransitioning(a_menu.Priority))
        {
            return false;
        }
        List<Menu> stack = GetStack(a_menu.Priority);
        Menu below = stack.Count > 0 ? stack[stack.Count - 1] : null;
        if (below != null)
        {
            below.Show(false);
        }
        // The menu joins its stack after its show starts, so a game state that the show leaves pops
        // its own menu and not this one; a menu that the state entered pushes stays hidden below.
        a_menu.Show(true);
        if (stack.Count > 0 && stack[stack.Count - 1] != below)
        {
            stack[stack.Count - 1].Show(false);
        }
        stack.Add(a_menu);
        if (a_menu.PausesGame)
        {
            Time.timeScale = 0f;
        }
        return true;
    }

    public bool Pop()
    {
        return Pop(StackPriority.Primary);
    }

    public bool Pop(StackPriority a_priority)
    {
        List<Menu> stack = GetStack(a_priority);
        if (stack.Count == 0 || IsStackTransitioning(a_priority))
        {
            return false;
        }
        Remove(stack[stack.Count - 1]);
        return true;
    }

    public void PopAll(StackPriority a_priority)
    {
        List<Menu> stack = GetStack(a_priority);
        if (stack.Count > 0)
        {
            Menu top = stack[stack.Count - 1];
            bool paused = Paused;
            stack.Clear();
            Resume(paused);
            m_popped.Add(top);
            top.Show(false);
        }
    }

    public bool StackContains(Menu a_menu)
    {
        foreach (List<Menu> stack in m_stacks.Values)
        {
            if (stack.Contains(a_menu))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Takes a menu off its stack wherever it is, even during a transition; the menu below shows
    /// again if it was on top. A menu already hidden, such as one that a hiding menu's handler pops
    /// before it shows again, only leaves its stack.
    /// </summary>
    internal void Remove(Menu a_menu)
    {
        bool paused = Paused;
        List<Menu> stack = GetStack(a_menu.Priority);
        bool top = stack.Count > 0 && stack[stack.Count - 1] == a_menu;
        bool removed = stack.Remove(a_menu);
        Resume(paused);
        if (!removed || !a_menu.gameObject.activeSelf)
        {
            return;
        }
        m_popped.Add(a_menu);
        a_menu.Show(false);
        if (top && stack.Count > 0)
        {
            stack[stack.Count - 1].Show(true);
        }
    }

    /// <summary>
    /// Game time comes back once the last menu that paused the game has left its stack.
    /// </summary>
    private void Resume(bool a_wasPaused)
    {
        if (a_wasPaused && !Paused)
        {
            Time.timeScale = Game.Instance.TimeScale;
        }
    }

    private List<Menu> GetStack(StackPriority a_priority)
    {
        List<Menu> stack;
        if (!m_stacks.TryGetValue(a_priority, out stack))
        {
            stack = new List<Menu>();
            m_stacks[a_priority] = stack;
        }
        return stack;
    }

    private bool IsStackTransitioning(StackPriority a_priority)
    {
        m_popped.RemoveAll(a_menu => a_menu == null || !a_menu.IsTransitioning);
        return GetStack(a_priority).Exists(a_menu => a_menu.IsTransitioning) || m_popped.Exists(a_menu => a_menu.Priority == a_priority);
    }

    private void Awake()
    {
        m_instance = this;
    }

    private void OnDestroy()
    {
        m_instance = null;
    }
}
