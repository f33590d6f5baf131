// Stand-in for Unity Standard Assets' FirstPersonController (not to be had here): the scripts only switch it
// on and off; the host's `aim` command does its mouse look while it is enabled.
namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : UnityEngine.MonoBehaviour
    {
    }
}
