// Stand-in for TextMesh Pro's world-space text component.
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
