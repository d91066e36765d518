/*
 * Holds listeners for a collect event that carries two game objects, a hole and a collectable, and
 * passes both to every registered listener when raised.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RoboRyanTron.Unite2017.Events
{
    [CreateAssetMenu]
    public class GameEventCollect : GameEvent
    {
        /// <summary>
        /// The list of listeners that this event will notify if it is raised.
        /// </summary>
        public readonly List<GameEventListenerCollect> eventListenersCollect = new List<GameEventListenerCollect>();

        public void Raise(GameObject hole, GameObject collectable)
        {
            // Walks the list backwards so a listener that unregisters itself while handling the
            // call does not cause another listener to be skipped.
            for (int i = eventListenersCollect.Count - 1; i >= 0; i--)
                eventListenersCollect[i].OnEventRaised(hole, collectable);
        }

        public void RegisterListener(GameEventListenerCollect listener)
        {
            if (!eventListenersCollect.Contains(listener))
                eventListenersCollect.Add(listener);
        }

        public void UnregisterListener(GameEventListenerCollect listener)
        {
            if (eventListenersCollect.Contains(listener))
                eventListenersCollect.Remove(listener);
        }
    }
}
