/*
 * Shows or hides the in-game ability bar canvas and a set of companion canvases when the active
 * screen, ability slots or equipment change, after a save load and on a screen rescale. Start
 * subscribes to UIScreenManager, AbilityController, SaveSystem and GUIextensions events, and
 * OnDestroy detaches the same handlers. CheckAbilityUnlock, OnAbilityUnlock and OnScreenChange
 * share one rule: the ability canvas is enabled only when the active screen is not one that
 * PrimaryScreen lists and m_abilitiesHidden is false. Each awake instance registers in a static
 * list, so Instance can prefer whichever one is active in the hierarchy.
 */
using System;
using System.Collections.Generic;
using Fentetix;
using UnityEngine;

public class UIAbilityScreen : UIScreenManager.UIScreen
{
    private static UIAbilityScreen _instance = null;

    /// <summary>
    /// Walks s_instances in registration order and returns the first one active in the hierarchy,
    /// so when several copies are alive the visible one wins. If none is active it falls back to
    /// _instance, which is the most recent one to run Awake, or null if none has.
    /// </summary>
    public static UIAbilityScreen Instance
    {
        get
        {
            for ( int i = 0; i < s_instances.Count; ++i )
            {
                if ( s_instances[ i ].gameObject.activeInHierarchy )
                {
                    return s_instances[ i ];
                }
            }

            return _instance;
        }
    }

    private static List<UIAbilityScreen> s_instances = new List<UIAbilityScreen>();

    public Canvas abilityLayoutRootCanvas;
    public Canvas[ ] otherHideRootCanvas;
    public UIAbilityButton[ ] abilitybuttons;
    /// <summary>
    /// Starts true, so the ability canvas stays disabled until CheckAbilityUnlock or
    /// OnAbilityUnlock clears the flag.
    /// </summary>
    private bool m_abilitiesHidden = true;
    private bool m_firstHidePass = true;

    void Awake()
    {
        _instance = this;
        UIAbilityScreen.s_instances.Add( this );
    }

    void Start()
    {
        // Each handler is removed before it is added, so running Start again on the same object
        // still leaves exactly one subscription.
        UIScreenManager.Instance.OnScreenChange -= OnScreenChange;
        UIScreenManager.Instance.OnScreenChange += this.OnScreenChange;

        AbilityController.OnAbilitySlotChange -= AbilityController_OnAbilitySlotChange;
        AbilityController.OnAbilitySlotChange += AbilityController_OnAbilitySlotChange;

        AbilityController.OnAbilityChange -= AbilityController_OnAbilityChange;
        AbilityController.OnAbilityChange += AbilityController_OnAbilityChange;

        AbilityController.OnAbilityControllerDeserialize -= AbilityControllerDeserialize;
        AbilityController.OnAbilityControllerDeserialize += AbilityControllerDeserialize;

        SaveSystem.LoadCompletedEvent -= CheckAbilityUnlock;
        SaveSystem.LoadCompletedEvent += CheckAbilityUnlock;

        GUIextensions.ScreenRescaled -= OnScreenRescale;
        GUIextensions.ScreenRescaled += OnScreenRescale;

        CheckAbilityUnlock();

        // An empty screen name counts as primary. In portrait this disables the ability canvas but
        // still shows the companion canvases, because doShow is true for an empty name.
        OnScreenChange( string.Empty, false );

        AbilityController_OnAbilitySlotChange();
    }
    
    private void AbilityControllerDeserialize()
    {
        // After deserialization the layout is applied as if the "Main" screen were active. "Main"
        // is not in PrimaryScreen's list, so in portrait the ability canvas is enabled unless the
        // abilities are hidden.
        OnScreenChange( "Main", false );
    }

    private void AbilityController_OnAbilityChange( Ability oldAbility, Ability newAbility )
    {
        UpdateNumberOfSlotsShowing();
    }

    private void AbilityController_OnAbilitySlotChange()
    {
        UpdateNumberOfSlotsShowing();
    }

    /// <summary>
    /// Shows the buttons whose index is below the unlocked slot count, but only when at least one
    /// unlocked slot holds an ability. Example: 3 unlocked slots, slot 1 filled, 5 buttons gives
    /// buttons 0–2 shown and 3–4 hidden; if all three slots are empty, no button shows.
    /// </summary>
    private void UpdateNumberOfSlotsShowing()
    {
        int numMax = AbilityController.CurrentAbilitySlotsUnlocked;
        bool hasAnAbilityEquipped = false;
        for ( int i = 0; i < AbilityController.CurrentAbilitySlotsUnlocked; i++ )
            if ( AbilityController.AbilitiesEquipped[ i ] != null )
            {
                hasAnAbilityEquipped = true;
                break;
            }

        for ( int i = 0; i < abilitybuttons.Length; i++)
        {   
            abilitybuttons[i].gameObject.SetActive( i < numMax && hasAnAbilityEquipped);
        }
    }

    /// <summary>
    /// Recomputes the ability canvas from the screen that is currently active. In landscape the
    /// primary-screen check is overridden, so the canvas is enabled on any screen while the
    /// abilities are not hidden.
    /// </summary>
    public void CheckAbilityUnlock()
    {
        m_abilitiesHidden = false;


        string activeScreenName = UIScreenManager.Instance.GetActiveScreenName();
        bool isMainScreen = PrimaryScreen(activeScreenName);

        if ( GUIextensions.IsLandscape )
        {
            isMainScreen = false;
        }

        // The GameObject is also switched on because an enabled Canvas on an inactive object does
        // not render. Nothing here deactivates it; later calls only toggle the component.
        if (!isMainScreen && !m_abilitiesHidden && !abilityLayoutRootCanvas.gameObject.activeSelf )
        {
            abilityLayoutRootCanvas.gameObject.SetActive( true );
        }

        abilityLayoutRootCanvas.enabled = !isMainScreen && !m_abilitiesHidden;     
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UIScreenManager.Instance.OnScreenChange -= OnScreenChange;
        AbilityController.OnAbilitySlotChange -= AbilityController_OnAbilitySlotChange;
        AbilityController.OnAbilityChange -= AbilityController_OnAbilityChange;
        AbilityController.OnAbilityControllerDeserialize -= AbilityControllerDeserialize;
        SaveSystem.LoadCompletedEvent -= CheckAbilityUnlock;
        GUIextensions.ScreenRescaled -= OnScreenRescale;

        s_instances.Remove( this );

        for ( int i = 0; i < AbilityController.AbilitiesEquipped.Length; i++ )
            if ( AbilityController.AbilitiesEquipped[ i ] != null )
            {
                AbilityController.AbilitiesEquipped[ i ].OnAbilityUnlock -= OnAbilityUnlock;
            }
    }

    /// <summary>
    /// Clears the hidden flag and unhooks itself from every equipped ability so that it acts only
    /// once, then re-applies the visibility rule. Unlike CheckAbilityUnlock, it does not force the
    /// canvas on in landscape or activate its GameObject.
    /// </summary>
    private void OnAbilityUnlock()
    {
        m_abilitiesHidden = false;

        for ( int i = 0; i < AbilityController.AbilitiesEquipped.Length; i++ )
            if ( AbilityController.AbilitiesEquipped[ i ] != null )
            {
                AbilityController.AbilitiesEquipped[ i ].OnAbilityUnlock -= OnAbilityUnlock;
            }

        string activeScreenName = UIScreenManager.Instance.GetActiveScreenName();
        bool isMainScreen = PrimaryScreen( activeScreenName );
        SetActiveCanvas( abilityLayoutRootCanvas, !isMainScreen && !m_abilitiesHidden );
    }

    void OnScreenRescale()
    {
        if ( GUIextensions.IsLandscape )
        {
            SetActiveCanvas( abilityLayoutRootCanvas, true );
        }
    }
    
    void OnScreenChange( string p_screen, bool p_isModal )
    {
        // A modal screen opens over the current one, so the canvases are left as they were.
        if ( p_isModal )
        {
            return;
        }
        
        bool isMainScreen = PrimaryScreen( p_screen );
        
        if ( !GUIextensions.IsLandscape )
        {
            SetActiveCanvas( abilityLayoutRootCanvas, !isMainScreen && !m_abilitiesHidden );
            
            if ( otherHideRootCanvas != null )
            {
                for ( int i = 0; i < otherHideRootCanvas.Length; i++ )
                {
                    if ( null != otherHideRootCanvas[ i ] )
                    {
                        // A canvas that carries a UIChestDiscover component is left untouched
                        // while TutorialController.BossEnabled() returns false.
                        bool isBossScreen = otherHideRootCanvas[ i ].GetComponent<UIChestDiscover>() != null && !TutorialController.BossEnabled();
                        if ( !isBossScreen )
                        {
                            bool doShow = (!isMainScreen) || String.IsNullOrEmpty( p_screen );
                            SetActiveCanvas( otherHideRootCanvas[ i ], doShow );
                        }              
                    }
                }
            }
        }
    }
    
    private void SetActiveCanvas( Canvas target, bool doShow )
    {
        if ( null != target )
        {
            target.enabled = doShow;
        }
    }
    
    private bool PrimaryScreen( string p_screen )
    {
        return (p_screen == "InventoryMenu")
               || (p_screen == "StoreScreen")
               || (p_screen == "BiomeScreen")
               || (p_screen == "SocialScreen")
               || (p_screen == "PlayerEquipMenu")
               || (p_screen == "PlayerEquipMenu")
               || (p_screen == "ChestScreen")
               || String.IsNullOrEmpty(p_screen);
    }
}
