// Stand-in for the Capture and Save plugin (Asset Store): screenshot.cs holds a field of this
// type and never calls it; savePHP.cs opens its namespace.
namespace CaptureAndSave
{
	public class CaptureAndSave : UnityEngine.MonoBehaviour { }
}
