// Stand-in for the Xffect particle plug-in (Xft.XffectComponent): plays, fades and stops, and stores its goals.
using UnityEngine;

namespace Xft {
	/// <summary>
	/// Only tracks IsPlaying, which StopSmoothly clears once Update has counted its fade time down.
	/// </summary>
	public class XffectComponent : MonoBehaviour {
		protected float mFade = -1;
		public bool IsPlaying { get; protected set; }
		public Transform GravityGoal, CollisionGoal;

		public void Initialize() { }
		public void Active() {
			gameObject.SetActive(true);
			IsPlaying = true;
			mFade = -1;
		}
		public void DeActive() {
			gameObject.SetActive(false);
			IsPlaying = false;
		}
		public void StopEmit() => IsPlaying = false;
		public void StopSmoothly(float fadeTime) => mFade = fadeTime;
		public void SetGravityGoal(Transform goal, string layer) => GravityGoal = goal;
		public void SetCollisionGoalPos(Transform goal, string layer) => CollisionGoal = goal;

		void Update() {
			if (mFade < 0) return;
			mFade -= Time.deltaTime;
			if (mFade < 0) IsPlaying = false;
		}
	}
}
