using UnityEngine;
using Color32 = UnityEngine.Color32;

namespace PaintIn3D
{
	/// <summary>This enum lists all standard into texture blend modes available.</summary>
	public enum P3dBlendMode
	{
		/// <summary>
		/// Values are explicit integers, so renumbering or reordering members changes the meaning
		/// of any stored or serialized blend mode.
		/// </summary>
		AlphaBlend         = 0,
		AlphaBlendRGB      = 1,
		Additive           = 2,
		Subtractive        = 3,
		SoftAdditive       = 4,
		AlphaBlendAdvanced = 5,
		Replace            = 6,
		Multiply           = 7
	}
}
