using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Shows the menu screens by name over the root screen ("Main"). A screen is the scene's child
/// object of that name, else it is made from its prefab (Resources/UI/&lt;name&gt;). The shown
/// screens form a stack: the top one is the active screen, and BackToRoot hides them all.
/// Click blockers registered by name keep taps away from the game while any is registered.
/// </summary>
public class UIScreenManager : MonoBehaviour
{
    /// <summary>The base of every screen and popup.</summary>
    public class UIScreen : MonoBehaviour
    {
        /// <summary>A modal screen is shown over the others (a popup).</summary>
        public bool isModal;

        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>A swipe on the screen: -1 towards the left, 1 towards the right.</summary>
        public virtual void HandleTouchSwipe(int p_direction = 0)
        {
        }

        protected virtual void OnDestroy()
        {
        }

        /// <summary>Closes this screen and destroys it.</summary>
        public void RemoveSelf()
        {
            UIScreenManager.Instance.DestroyScreen(gameObject.name);
        }
    }

    public const string RootScreenName = "Main";

    public static UIScreenManager Instance;

    /// <summary>Raised with the screen's name, and whether it is modal, when the active screen changes.</summary>
    public event Action<string, bool> OnScreenChange;

    public Transform overLayer;
    public Transform overLayerMax;

    readonly Dictionary<string, GameObject> screens = new Dictionary<string, GameObject>();
    readonly List<string> shown = new List<string>();
    readonly HashSet<string> clickBlockSources = new HashSet<string>();

    void Awake()
    {
        Instance = this;
    }

    public void Show(string screenName)
    {
        GameObject screenObject = GetScreenObject(screenName);
        shown.Remove(screenName);
        shown.Add(screenName);
        UIScreen screen = screenObject.GetComponent<UIScreen>();
        if (screen != null)
            screen.Show();
        else
            screenObject.SetActive(true);
        RaiseScreenChange();
    }

    /// <summary>Shows the screen in the next frame.</summary>
    public void DelayShow(string screenName)
    {
        StartCoroutine(CoroutineUtility.SimpleWaitFrame(() => Show(screenName)));
    }

    public string GetActiveScreenName()
    {
        return shown.Count > 0 ? shown[shown.Count - 1] : RootScreenName;
    }

    public bool HasActiveNonRootScreen()
    {
        return GetActiveScreenName() != RootScreenName;
    }

    /// <summary>Hides every shown screen, so that the root screen is the active one.</summary>
    public void BackToRoot()
    {
        foreach (string screenName in shown.ToArray())
            HideScreen(screenName);
        shown.Clear();
        RaiseScreenChange();
    }

    public void CheckBackToRoot()
    {
        if (HasActiveNonRootScreen())
            BackToRoot();
    }

    public void DestroyScreen(string screenName)
    {
        GameObject screenObject;
        if (!screens.TryGetValue(screenName, out screenObject))
            return;
        bool wasShown = shown.Remove(screenName);
        screens.Remove(screenName);
        if (screenObject)
        {
            screenObject.SetActive(false);
            screenObject.transform.SetParent(null); // not found by its name again before the end of the frame
            Destroy(screenObject);
        }
        if (wasShown)
            RaiseScreenChange();
    }

    public void DestroyAllScreens()
    {
        foreach (string screenName in new List<string>(screens.Keys))
            DestroyScreen(screenName);
    }

    /// <summary>The component on a screen's object, the screens shown last asked first: a caller gets the screen it has just shown.</summary>
    public T GetScreenComponent<T>()
    {
        var newestFirst = new List<string>(shown);
        newestFirst.Reverse();
        foreach (GameObject screenObject in newestFirst.ConvertAll(name => screens[name]).Concat(screens.Values))
        {
            T component = screenObject ? screenObject.GetComponent<T>() : default(T);
            if (component != null && !component.Equals(null))
                return component;
        }
        return GetComponentInChildren<T>(true);
    }

    /// <summary>The component on the active screen, or null when it has none.</summary>
    public T GetActiveScreenComponent<T>()
    {
        GameObject screenObject;
        if (shown.Count == 0 || !screens.TryGetValue(GetActiveScreenName(), out screenObject) || !screenObject)
            return default(T);
        return screenObject.GetComponent<T>();
    }

    public void RegisterClickBlockSource(string source)
    {
        clickBlockSources.Add(source);
    }

    public void UnregisterClickBlockSource(string source)
    {
        clickBlockSources.Remove(source);
    }

    public bool ClickBlockerActive()
    {
        return clickBlockSources.Count > 0;
    }

    GameObject GetScreenObject(string screenName)
    {
        GameObject screenObject;
        if (screens.TryGetValue(screenName, out screenObject) && screenObject)
            return screenObject;
        Transform child = transform.Find(screenName);
        if (child != null)
        {
            screenObject = child.gameObject;
        }
        else
        {
            screenObject = (GameObject)Instantiate(Resources.Load<GameObject>("UI/" + screenName), transform);
            screenObject.name = screenName;
        }
        screens[screenName] = screenObject;
        return screenObject;
    }

    void HideScreen(string screenName)
    {
        GameObject screenObject;
        if (!screens.TryGetValue(screenName, out screenObject) || !screenObject)
            return;
        UIScreen screen = screenObject.GetComponent<UIScreen>();
        if (screen != null)
            screen.Hide();
        else
            screenObject.SetActive(false);
    }

    void RaiseScreenChange()
    {
        if (OnScreenChange == null)
            return;
        GameObject screenObject;
        UIScreen screen = screens.TryGetValue(GetActiveScreenName(), out screenObject) && screenObject ? screenObject.GetComponent<UIScreen>() : null;
        OnScreenChange(GetActiveScreenName(), screen != null && screen.isModal);
    }
}
