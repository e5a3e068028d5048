// Stand-in for the Unity engine: scenes, loaded from the build order that the host gives Engine.Boot.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex { get; internal set; }
    public string name { get; internal set; }
}

public static class SceneManager
{
    // Loads are queued: the next frame drops the old scene's objects and builds the new one. A name
    // that is not in the build order loads nothing.
    public static void LoadScene(string sceneName) => LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName));

    public static void LoadScene(int sceneBuildIndex) => Engine.queuedScene = sceneBuildIndex;

    public static Scene GetActiveScene()
    {
        return new Scene { buildIndex = Engine.activeScene, name = Engine.scenes[Engine.activeScene].name };
    }
}
