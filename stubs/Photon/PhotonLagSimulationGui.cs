// Stand-in for PUN's PhotonLagSimulationGui: the component that shows the lag simulation controls; there is no network lag to simulate here.

/// <summary>
/// Lag simulation controls (scenes hold it as a component and destroy its object).
/// </summary>
public class PhotonLagSimulationGui : UnityEngine.MonoBehaviour
{
}
