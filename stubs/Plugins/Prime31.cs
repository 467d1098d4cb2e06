// Stand-in for the Prime31 plug-ins: the game only imports their namespace, which must exist.
namespace Prime31
{
	internal static class Prime31Namespace
	{
	}
}
