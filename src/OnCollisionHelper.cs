/*
 * Fires the inspector-assigned UnityEvent each time this object starts colliding with an object on
 * the layer named in LayerNameToCollide.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnCollisionHelper : MonoBehaviour {
    public UnityEvent OnCollisionEnterEvent;
    public string LayerNameToCollide;

    private void OnCollisionEnter(Collision col) {
	var layer = col.gameObject.layer;
	
	if (layer == LayerMask.NameToLayer(LayerNameToCollide)) {
	    OnCollisionEnterEvent.Invoke();
	}
    }
}
