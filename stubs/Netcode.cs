// Stand-in for Unity Netcode (Unity.Netcode and Unity.Netcode.Components): nothing is synced here,
// so the settings are only kept.
using UnityEngine;

namespace Unity.Netcode
{
  public class NetworkBehaviour : MonoBehaviour
  {
  }
}

namespace Unity.Netcode.Components
{
  public class NetworkTransform : NetworkBehaviour
  {
    public bool SlerpPosition;
    public bool Interpolate = true;
    public bool SyncPositionX = true;
    public bool SyncPositionY = true;
    public bool SyncPositionZ = true;
    public bool SyncScaleX = true;
    public bool SyncScaleY = true;
    public bool SyncScaleZ = true;
    public bool UseHalfFloatPrecision;
  }
}
