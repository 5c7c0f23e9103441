// Stand-in for TextMesh Pro (TMPro.TextMeshPro, text in the 3D world): see TMP_Text.
namespace TMPro
{
	public class TextMeshPro : TMP_Text
	{
	}
}
