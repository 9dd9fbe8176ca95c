// Stand-in for TextMeshPro (TMPro): text components and the input field, holding their text.
namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
    }

    public sealed class TextMeshProUGUI : TMP_Text
    {
    }

    public sealed class TMP_InputField : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
