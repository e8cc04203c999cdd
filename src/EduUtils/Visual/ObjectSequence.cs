/*
 * Keeps one child of its GameObject active, chosen by a serialized index that Awake applies at
 * load and every set of CurrentChildIndex applies again.
 */
using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Shows one of its children, the one at CurrentChildIndex, and hides the others.
    /// </summary>
    public class ObjectSequence : MonoBehaviour
    {
        [SerializeField]
        private uint currentChildIndex;

        public uint CurrentChildIndex
        {
            get { return currentChildIndex; }
            set
            {
                currentChildIndex = value;
                showCurrentChild();
            }
        }

        public GameObject CurrentChild
        {
            // The index is not checked here, so GetChild throws when it is past the last child.
            get { return transform.GetChild((int)currentChildIndex).gameObject; }
        }

        void Awake()
        {
            showCurrentChild();
        }

        private void showCurrentChild()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                // An index past the last child leaves every child hidden.
                transform.GetChild(i).gameObject.SetActive(i == currentChildIndex);
            }
        }
    }
}
