// Stand-in for PUN's Photon.MonoBehaviour: a MonoBehaviour with a shortcut to the object's PhotonView.

namespace Photon
{
	/// <summary>
	/// Base class of scripts that use Photon.
	/// </summary>
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		/// <summary>The PhotonView of this object, or null.</summary>
		public PhotonView photonView
		{
			get { return GetComponent<PhotonView>(); }
		}
	}
}
