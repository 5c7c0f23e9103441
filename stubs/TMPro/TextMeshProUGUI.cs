// Stand-in for TextMesh Pro (TMPro.TextMeshProUGUI, UI text): see TMP_Text.
namespace TMPro
{
	public class TextMeshProUGUI : TMP_Text
	{
	}
}
