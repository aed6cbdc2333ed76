// Stand-in for Unity's engine (not Unity): scene loading by name; the scenes themselves are built in
// code by the start program and registered with Engine.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>At the end of the frame, every object not kept across loads is replaced by the named scene.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
