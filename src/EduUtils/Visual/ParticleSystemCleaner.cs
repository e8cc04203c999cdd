using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Once its particle system (on itself or a child) is no longer alive, raises
    /// ParticleSystemDone and destroys its GameObject.
    /// </summary>
    public class ParticleSystemCleaner : ParticleSystemEvent
    {
        private ParticleSystem system;

        void Start()
        {
            system = GetComponentInChildren<ParticleSystem>();
        }

        void Update()
        {
            if (system == null || !system.IsAlive())
            {
                raiseParticleSystemDone();
                Destroy(gameObject);
            }
        }
    }
}
