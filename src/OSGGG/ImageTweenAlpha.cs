using UnityEngine;
namespace OSGGG
{

	/// <summary>
	/// Tween the object's alpha.
	/// </summary>

	public class ImageTweenAlpha : UGUITweener
	{
		bool mCached = false;
		Material mMat;
		Light mLight;
		UnityEngine.UI.Image mSr;

		[Range(0f, 1f)]
		public float from = 1f;
		[Range(0f, 1f)]
		public float to = 1f;

		/// <summary>
		/// Light intensity is scaled from the intensity captured at first use, so a value of 0.5
		/// gives half of that.
		/// </summary>
		private float mBaseIntensity = 1f;
        [System.Obsolete("Use 'value' instead")]
        public float alpha { get { return value; } set { this.value = value; } }

		/// <summary>
		/// Picks one target, once, in priority order: UI Image, then Light, then the Renderer's
		/// material. Components added later are not picked up.
		/// </summary>
		void Cache()
		{
			mCached = true;
			mSr = GetComponent<UnityEngine.UI.Image>();

			if (mSr == null)
			{
				mLight = GetComponent<Light>();

				if (mLight == null)
				{
					Renderer ren = GetComponent<Renderer>();
					// Renderer.material gives this renderer its own material instance, so the fade
					// does not change other objects sharing the material.
					if (ren != null) mMat = ren.material;
				}
				else mBaseIntensity = mLight.intensity;
			}
		}

		/// <summary>
		/// Tween's current value.
		/// </summary>

		public float value
		{
			get
			{
				if (!mCached) Cache();
				if (mSr != null) return mSr.color.a;
				if (mMat != null) return mMat.color.a;
				// A light target reports 1 here, not its current scale.
				return 1f;
			}
			set
			{
				if (!mCached) Cache();

				if (mSr != null)
				{
					Color c = mSr.color;
					c.a = value;
					mSr.color = c;
				}
				else if (mMat != null)
				{
					Color c = mMat.color;
					c.a = value;
					mMat.color = c;
				}
				else if (mLight != null)
				{
					mLight.intensity = mBaseIntensity * value;
				}
			}
		}


		protected override void OnUpdate (float factor, bool isFinished)
		{
            // factor 0 gives from and 1 gives to. With from 0.2 and to 1, a factor of 0.5 sets
            // 0.6.
            value = UnityEngine.Mathf.Lerp(from, to, factor);
		}

		/// <summary>
		/// Start the tweening operation.
		/// </summary>
		/// <param name="go">The game object </param>
		/// <param name="duration">Duration of the snap</param>
		/// <param name="alpha">Value to end on</param>
		/// <param name="delay">Time to wait before action</param>
		/// <returns>The tweener that has been created</returns>

		static public ImageTweenAlpha Begin (GameObject go, float duration, float alpha, float delay = 0f)
		{
			ImageTweenAlpha comp = Begin<ImageTweenAlpha>(go, duration, delay);
			comp.from = comp.value;
			comp.to = alpha;

			// A zero or negative duration applies the end value at once and disables the tweener.
			if (duration <= 0f)
			{
				comp.Sample(1f, true);
				comp.enabled = false;
			}
			return comp;
		}

		public override void SetStartToCurrentValue () { from = value; }
		public override void SetEndToCurrentValue () { to = value; }
	}
}
