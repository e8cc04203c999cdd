// Stand-in for Unity's Component, Behaviour and MonoBehaviour, written for this project:
// Invoke, InvokeRepeating, CancelInvoke and coroutines run from the engine's frame loop.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectValue;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject
        {
            get { return gameObjectValue; }
        }

        public Transform transform
        {
            get { return gameObjectValue.transform; }
        }

        public override string name
        {
            get { return gameObjectValue.name; }
            set { gameObjectValue.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObjectValue.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObjectValue.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            // Only stores the flag in this stub; Unity also sends OnEnable or OnDisable when the
            // value changes on an active object.
            set { m_Enabled = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvokes(this);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvokes(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }
    }
}
