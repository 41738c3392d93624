using System;
using UnityEngine;

namespace FxProNS
{
	/// <summary>
	/// Stores bloom effect params.
	/// </summary>
	[Serializable]
	public class BloomHelperParams
	{
		public EffectsQuality Quality;

		/// <summary>
		/// White by default. The Range attributes below limit only Inspector input, not values set
		/// from code.
		/// </summary>
		public Color BloomTint = Color.white;
		/// <summary>
		/// Bloom effect area. Related to screen luminance.
		/// </summary>
		[Range(0f, 0.99f)]
		public float BloomThreshold=0.8f;
		/// <summary>
		/// Bloom brightness.
		/// </summary>
		[Range(0f,3f)]
		public float BloomIntensity=1.5f;
		/// <summary>
		/// Bloom area covergage.
		/// </summary>
		[Range(0.01f,3f)]
		public float BloomSoftness=0.5f;

	}
}
