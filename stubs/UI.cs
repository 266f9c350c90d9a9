// Stand-in for Unity's UI text and the SceneManagement namespace: own code, only what src/ uses.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Only here so that src/'s `using UnityEngine.SceneManagement;` compiles.</summary>
    public static class SceneManager { }
}
