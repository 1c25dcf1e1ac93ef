/*
 * An empty component marked to run in edit mode; it defines no behavior of its own.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditorHierarchyExpand : MonoBehaviour {

}
