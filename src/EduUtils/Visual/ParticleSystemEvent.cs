using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Tells its listeners when its particle system is done.
    /// </summary>
    public class ParticleSystemEvent : MonoBehaviour
    {
        public delegate void ParticlySystemDoneDelegate(ParticleSystemEvent target);

        public event ParticlySystemDoneDelegate ParticleSystemDone;

        protected void raiseParticleSystemDone()
        {
            if (ParticleSystemDone != null)
            {
                ParticleSystemDone(this);
            }
        }
    }
}
