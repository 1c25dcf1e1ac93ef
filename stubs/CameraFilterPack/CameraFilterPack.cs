// Stand-in for Camera Filter Pack: the filter components the game switches on and off. Nothing is
// drawn; each filter only holds its enabled state and the fields the game sets.
using UnityEngine;

public class CameraFilterPack_FX_Glitch1 : MonoBehaviour { }

public class CameraFilterPack_Drawing_Paper2 : MonoBehaviour { }

public class CameraFilterPack_Noise_TV : MonoBehaviour { }

public class CameraFilterPack_TV_MovieNoise : MonoBehaviour { }

public class CameraFilterPack_Vision_Aura : MonoBehaviour { }

public class CameraFilterPack_TV_BrokenGlass : MonoBehaviour
{
    public float Broken_Big;
}
