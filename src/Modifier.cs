using System;
using UnityEngine;

/// <summary>
/// A change to the rules that a card brings into the scene, made from its prefab and owned by the
/// card.
/// </summary>
public class Modifier : MonoBehaviour
{
    /// <summary>
    /// A modifier's prefab and the card that brings it.
    /// </summary>
    [Serializable]
    public class Data<T> where T : Card
    {
        public Modifier Prefab;
        public T Card;

        /// <summary>
        /// The prefab, ready to be made.
        /// </summary>
        public Modifier Load()
        {
            return Prefab;
        }
    }

    public Card Owner { get; set; }
}
