// Stand-in for TextMesh Pro's UI text component: a TMP_Text on a RectTransform; it draws nothing.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
