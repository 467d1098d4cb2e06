// Stand-in for the Particle Playground plug-in: the particle type that its event delegate takes.
namespace ParticlePlayground
{
	public class PlaygroundEventParticle
	{
	}
}
