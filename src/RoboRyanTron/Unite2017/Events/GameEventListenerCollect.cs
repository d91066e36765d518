/*
 * Registers itself with its GameEventCollect while enabled and unregisters when disabled, relaying
 * each raised hole and collectable pair to the UnityEvent configured in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace RoboRyanTron.Unite2017.Events
{
    public class GameEventListenerCollect : MonoBehaviour
    {
        [Tooltip("Event to register with.")]
        public GameEventCollect EventCollect;

        [Tooltip("Response to invoke when Event is raised.")]
        public UnityEventCollect Response;

        private void OnEnable()
        {
            // EventCollect must be assigned before enabling, otherwise this call throws.
            EventCollect.RegisterListener(this);
        }

        private void OnDisable()
        {
            EventCollect.UnregisterListener(this);
        }

        public void OnEventRaised(GameObject hole, GameObject collectable)
        {
            Response.Invoke(hole, collectable);
        }
    }

    [System.Serializable]
    public class UnityEventCollect : UnityEvent<GameObject, GameObject>
    { }
}
