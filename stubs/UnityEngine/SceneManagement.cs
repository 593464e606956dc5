// Stand-in for Unity's UnityEngine.SceneManagement namespace. The stand-in engine has a single scene that is never
// loaded or unloaded (the game is started by its own code, see EngineLoop); the game imports the namespace but calls
// none of its members, so only the Scene type is here.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
	}
}
