using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// A progress bar drawn by the x scale of its transform.
    /// </summary>
    public class ScalingBar : MonoBehaviour
    {
        /// <summary>
        /// 0..100 (clamped) sets the x scale to 0..1.
        /// </summary>
        public float precentage
        {
            set
            {
                Vector3 scale = transform.localScale;
                scale.x = Mathf.Clamp(value, 0f, 100f) / 100f;
                transform.localScale = scale;
            }
        }
    }
}
