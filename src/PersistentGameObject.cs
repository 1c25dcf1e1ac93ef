using UnityEngine;

/// <summary>
/// Holds no behavior; both callbacks are empty.
/// </summary>
public class PersistentGameObject : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
