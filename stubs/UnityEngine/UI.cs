// Stand-in for the Unity engine: the UI image that the scripts show and hide.
namespace UnityEngine.UI;

public class Image : MonoBehaviour
{
}
