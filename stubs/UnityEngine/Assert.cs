// Stand-in for Unity's Assert (UnityEngine.Assertions): a release player strips assertions, so the checks do nothing.
// The game names the namespace only.
namespace UnityEngine.Assertions
{
	public static class Assert
	{
	}
}
