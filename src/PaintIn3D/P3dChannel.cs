using UnityEngine;
using Color32 = UnityEngine.Color32;

namespace PaintIn3D
{
	/// <summary>This enum list all UV channels available.</summary>
	public enum P3dChannel
	{
		/// <summary>
		/// Values are zero-based, so UV maps to mesh channel 0 and UV4 to channel 3.
		/// </summary>
		UV  = 0,
		UV2 = 1,
		UV3 = 2,
		UV4 = 3
	}
}
