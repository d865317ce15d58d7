// Stand-in for the InControl plug-in's PlayerAction and PlayerActionSet in this game's form: a named
// action of a set, the controls bound to it, and the text that names it to the player.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace InControl
{
    public class PlayerActionSet
    {
        internal readonly List<PlayerAction> m_actions = new List<PlayerAction>();

        public ReadOnlyCollection<PlayerAction> Actions
        {
            get { return m_actions.AsReadOnly(); }
        }
    }

    public class PlayerAction
    {
        /// <summary>
        /// A new action, added to its set.
        /// </summary>
        public PlayerAction(string a_name, PlayerActionSet a_owner)
        {
            Name = a_name;
            Owner = a_owner;
            Bindings = new List<InputControlType>();
            a_owner.m_actions.Add(this);
        }

        public string Name { get; private set; }

        public PlayerActionSet Owner { get; private set; }

        /// <summary>
        /// The controls that trigger the action, in order.
        /// </summary>
        public List<InputControlType> Bindings { get; private set; }

        public StringLink StringLink { get; set; }
    }
}
