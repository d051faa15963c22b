// Stand-in for the Scaleform GFx Unity plug-in: SFCamera, the camera component that runs the Flash player.
// Each frame it advances its SFManager: new movies get their register callback, then every movie updates.
using UnityEngine;

namespace Scaleform
{
	/// <summary>
	/// Hosts the Flash movies created on its manager and drives them once a frame.
	/// </summary>
	public class SFCamera : MonoBehaviour
	{
		SFManager _sf_manager;

		/// <summary>The manager of this camera's movies (made on first use).</summary>
		public SFManager GetSFManager()
		{
			if (_sf_manager == null) _sf_manager = new SFManager();
			return _sf_manager;
		}

		public virtual void Update()
		{
			GetSFManager().Advance();
		}

		public virtual void OnDestroy()
		{
			if (_sf_manager != null) _sf_manager.DestroyMovies();
		}
	}
}
