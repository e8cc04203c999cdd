using UnityEngine;

namespace EduUtils.GameUtil
{
    /// <summary>
    /// Counts the player's lives; each child, if any, stands for one life and is hidden when that
    /// life is lost.
    /// </summary>
    public class LifeHUD : MonoBehaviour
    {
        public int lifes = 3;

        /// <summary>
        /// Takes one life and returns the lives left, so 0 comes exactly once.
        /// </summary>
        public int decreaseLifes()
        {
            lifes--;
            if (lifes >= 0 && lifes < transform.childCount)
            {
                transform.GetChild(lifes).gameObject.SetActive(false);
            }
            return lifes;
        }
    }
}
