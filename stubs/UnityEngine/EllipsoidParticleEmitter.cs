// Stand-in for UnityEngine.EllipsoidParticleEmitter (the legacy particle emitter). No particles
// are made; the component only marks where the art had an emitter.
namespace UnityEngine
{
    public class EllipsoidParticleEmitter : Component
    {
    }
}
