using UnityEngine;

namespace EduUtils.Interface
{
    /// <summary>
    /// Base of every game's main script.
    /// </summary>
    public class MainGameScript : MonoBehaviour
    {
        /// <summary>
        /// Reports the end of the game, 1 won, 0 lost, and ends it: the app leaves the game.
        /// </summary>
        public void die(int result)
        {
            Debug.Log("die(" + result + "): game " + (result == 1 ? "won" : "lost"));
            Application.Quit();
        }
    }
}
