/*
 * A component that only holds a reference to a button and defines no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickBlocker : MonoBehaviour
{
    public Button clickBlockButton;
}
