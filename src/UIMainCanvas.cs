/*
 * Holds the main UI camera, canvas, scaler and top bar, and exposes the first instance to wake as
 * a static singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMainCanvas : MonoBehaviour
{
	public Camera uiCamera;
	public Canvas canvas;
	public CanvasScaler scaler;
	public RectTransform topBar;
    private static UIMainCanvas s_instance;
    public static UIMainCanvas instance { get { return s_instance; } }

    // Use this for initialization
    void Awake()
	{
		if(null != s_instance)
		{
			// Destroy(this) removes only this component, not its game object.
			Destroy(this);
			return;
		}
		s_instance = this;
	}
}
