// Stand-ins for the asset-store packages the scripts name: NGUI's TweenRotation, the Water2D
// material scaler, and the Kit namespace (imported, no type used). State only.
// Kit holds an internal placeholder type: a namespace with no type leaves no trace in an assembly.
namespace Kit { class Placeholder { } }

public abstract class UITweener : UnityEngine.MonoBehaviour { }

public class TweenRotation : UITweener { }

namespace RavingBots.Water2D
{
	public class Water2DMaterialScaler : UnityEngine.MonoBehaviour
	{
		public float Transparency { get; set; } = 1;
	}
}
