// Stand-in for Unity's ParticleEmitter: whether it emits and its particles' longest life (plain data).
namespace UnityEngine
{
    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float maxEnergy = 3;
    }
}
