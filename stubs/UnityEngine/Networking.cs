// Stand-in of the Unity engine (UnityEngine.Networking): src only imports the namespace; this type holds it.
namespace UnityEngine.Networking
{
	public static class NetworkingStandIn { }
}
