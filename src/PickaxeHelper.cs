/*
 * Lets a UnityEvent switch to a configured pickaxe through PickaxeGO_Controller.
 */
using UnityEngine;

public class PickaxeHelper : MonoBehaviour
{
    public Pickaxe PickaxeToSwitchTo;

    public void SwitchToPickaxe()
    {
        PickaxeGO_Controller.setActivePickaxe(PickaxeToSwitchTo, true, true, true);
    }
}
