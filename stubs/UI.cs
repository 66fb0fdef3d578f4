// Stand-in for Unity UI and TextMeshPro (not their code): a graphic's colour and a text's string; nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1f, 1f, 1f);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Play of the current objects ends; the name is left for the host, which builds the next scene.
        public static void LoadScene(string sceneName)
        {
            Engine.EndPlay();
            Engine.LoadedScene = sceneName;
            Debug.Log("Scene loaded: " + sceneName);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text;

        public void SetText(string sourceText, bool syncTextInputBox) => text = sourceText;
    }
}
