/*
 * Builds and refreshes the ability tab. It has a row of buttons for the equipped slots and a
 * scroll view of buttons for abilities that are not in a slot, all spawned from one pool.
 * FirstActivate creates the pool and the first buttons. Activate rebinds each button to the
 * current AbilityController data and hides spare scroll-view buttons. UpdateView shows only the
 * unlocked slots and resets every button to the Start state. SetState sends one tab-wide mode to
 * every button, and each spawned button gets this tab as parentTab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIAbilityTab : UISubcanvas
{
    public enum AbilityTabState
    {
        Normal,
        Replacing,
        Start
    }

    /// <summary>
    /// Holds one button per equipped slot, in slot order, so index i matches
    /// AbilityController.AbilitiesEquipped[i]. The list is filled once, in FirstActivate.
    /// </summary>
    private List<UIAbilityButtonv3> m_equippedButtons = new List<UIAbilityButtonv3>();
    /// <summary>
    /// Reused across activations. Activate may add buttons but never removes them; extra entries
    /// are only deactivated.
    /// </summary>
    private List<UIAbilityButtonv3> m_scrollviewButtons = new List<UIAbilityButtonv3>();

    public LayoutGroup equippedAbilityLayout;
    public LayoutGroup scrollviewLayout;
    public GameObject abilityButtonPrototype;
    
    public UIAbilityButtonv3 replacingAbilityButton;
    
    private AbilityTabState m_tabState;
    public AbilityTabState state
    {
        get { return m_tabState; }
    }

    protected override void FirstActivate()
    {
        base.FirstActivate();

		// The pool holds a button per slot and one per ability, since an ability not in a slot
		// appears in the scroll view and a slot may be empty or locked.
		int abilityButtonMaxPoolCount = AbilityController.AbilityCollection.Values.Count + AbilityController.AbilitiesEquipped.Length;
		M8.PoolController.CreatePool("UIAbilityButton").AddType(abilityButtonPrototype.transform, abilityButtonMaxPoolCount, abilityButtonMaxPoolCount);
		
        for ( int i = 0; i < AbilityController.AbilitiesEquipped.Length; i++ )
        {
            UIAbilityButtonv3 button = SpawnButton( equippedAbilityLayout.transform );

            button.targetAbility = AbilityController.AbilitiesEquipped[ i ];
            button.UpdateView();

            m_equippedButtons.Add( button );
        }

        foreach (AbilityType key in AbilityController.AbilityCollection.Keys )
        {
            Ability ability = AbilityController.AbilityCollection[ key ];

            // Abilities already in a slot appear only in the equipped row, so they get no
            // scroll-view button.
            if ( System.Array.IndexOf( AbilityController.AbilitiesEquipped, ability ) == -1 )
            {
                UIAbilityButtonv3 button = SpawnButton( scrollviewLayout.transform );

                button.targetAbility = ability;
                button.UpdateView();

                m_scrollviewButtons.Add(button);
            }
        }

        UpdateView();
    }

    protected override void Activate()
    {
        base.Activate();

        // UpdateView resets slot visibility and button states first. The scroll-view buttons it
        // refreshes still hold the previous activation's abilities until the loop below rebinds
        // them.
        UpdateView();
        
        for ( int i = 0; i < m_equippedButtons.Count; i++ )
        {
            m_equippedButtons[ i ].targetAbility = AbilityController.AbilitiesEquipped[ i ];
            m_equippedButtons[ i ].UpdateView();
            m_equippedButtons[ i ].OnActivate();
        }

        int count = 0;
        foreach ( AbilityType key in AbilityController.AbilityCollection.Keys )
        {
            Ability ability = AbilityController.AbilityCollection[ key ];
            // Abilities marked HideInUIUntilOwned stay out of the scroll view until they are
            // unlocked. Those marked HideIfBeastAbilityUnlocked drop out once the
            // TheBeastMainAbility entry is unlocked.
            if ( ability.HideInUIUntilOwned && !ability.IsUnlocked() )
            {
                continue;
            }

            if ( (ability.HideIfBeastAbilityUnlocked && AbilityController.AbilityCollection[ AbilityType.TheBeastMainAbility ].IsUnlocked()) )
            {
                continue;
            }
            
            if ( System.Array.IndexOf( AbilityController.AbilitiesEquipped, ability ) == -1 )
            {
                // count is the number of scroll-view buttons bound in this pass. Existing buttons
                // are filled in collection order, and a new one is spawned only when the list runs
                // out.
                UIAbilityButtonv3 button;

                //setup our button reference to use (pull from list or spawn from pool if off-bounds)
                if(count < m_scrollviewButtons.Count)
                    button = m_scrollviewButtons[count];
                else
                {
                    button = SpawnButton(scrollviewLayout.transform);
                    m_scrollviewButtons.Add(button);
                }

                button.targetAbility = ability;
                button.UpdateView();

                count++;
            }
        }

        // Buttons at index count and above are leftovers from an earlier pass and are hidden, and
        // SetActive is called only when the state changes. Example: with 6 buttons and 4 abilities
        // to show, buttons 4 and 5 are deactivated. OnActivate still runs on every button.
        for ( int i = 0; i < m_scrollviewButtons.Count; i++ )
        {
            m_scrollviewButtons[ i ].OnActivate();

            bool isActive = m_scrollviewButtons[i].gameObject.activeSelf;
            bool shouldBeActive = i < count;
            if(isActive != shouldBeActive)
                m_scrollviewButtons[ i ].gameObject.SetActive( shouldBeActive );
        }
    }

    /// <summary>
    /// Hides the equipped buttons beyond the unlocked slot count, binds the slots to the current
    /// equipment, then puts every button in the Start state and refreshes its view. Example: 4 slot
    /// buttons with 2 unlocked leaves buttons 2 and 3 hidden.
    /// </summary>
    public void UpdateView()
    {
        int numSlotsUnlocked = AbilityController.CurrentAbilitySlotsUnlocked;
        for ( int i = 0; i < m_equippedButtons.Count; i++ )
        {
            m_equippedButtons[ i ].gameObject.SetActive( i < numSlotsUnlocked );
        }
        // Min keeps the index inside both the equipped array and the button list if their lengths
        // differ.
        int numToUpdate = Mathf.Min( AbilityController.AbilitiesEquipped.Length, m_equippedButtons.Count );
        for ( int i = 0; i < numToUpdate; i++ )
        {
            m_equippedButtons[ i ].targetAbility = AbilityController.AbilitiesEquipped[ i ];
        }

        SetState( AbilityTabState.Start );
        UpdateButtons( m_equippedButtons );
        UpdateButtons( m_scrollviewButtons );
    }

    private void UpdateButtons( List<UIAbilityButtonv3> p_list )
    {
        for ( int i = 0; i < p_list.Count; i++ )
        {
            p_list[ i ].UpdateView();
        }
    }

    /// <summary>
    /// Stores the mode and applies the matching state to both lists. Start and Normal treat both
    /// rows alike; Replacing makes the slot buttons wobble and disables the scroll-view buttons.
    /// </summary>
    public void SetState( AbilityTabState p_state )
    {
        m_tabState = p_state;

        switch ( m_tabState )
        {
            case AbilityTabState.Start:
                for ( int i = 0; i < m_equippedButtons.Count; i++ )
                {
                    m_equippedButtons[ i ].SetStartState();
                }

                for ( int i = 0; i < m_scrollviewButtons.Count; i++ )
                {
                    m_scrollviewButtons[ i ].SetStartState();
                }
                break;

            case AbilityTabState.Normal:
                for ( int i = 0; i < m_equippedButtons.Count; i++ )
                {
                    m_equippedButtons[ i ].SetNormalState();
                }

                for ( int i = 0; i < m_scrollviewButtons.Count; i++ )
                {
                    m_scrollviewButtons[ i ].SetNormalState();
                }
                break;

            case AbilityTabState.Replacing:
                for ( int i = 0; i < m_equippedButtons.Count; i++ )
                {
                    m_equippedButtons[ i ].SetWobbleState();
                }

                for ( int i = 0; i < m_scrollviewButtons.Count; i++ )
                {
                    m_scrollviewButtons[ i ].SetDisabledState();
                }
                break;
         }
    }

    /// <summary>
    /// Draws from the "UIAbilityButton" pool that FirstActivate creates, so it must not run before
    /// FirstActivate.
    /// </summary>
    private UIAbilityButtonv3 SpawnButton( Transform p_parentTransform )
    {
        UIAbilityButtonv3 button = M8.PoolController.Spawn("UIAbilityButton", abilityButtonPrototype.name, abilityButtonPrototype.name, p_parentTransform).GetComponent<UIAbilityButtonv3>();
        button.parentTab = this;
        return button;
    }

    /// <summary>
    /// Searches only the scroll-view buttons, including deactivated ones that still hold an
    /// ability. Returns null if none targets PowerMonkey.
    /// </summary>
    public UIAbilityButtonv3 GetDrillButton()
    {
        foreach ( var button in m_scrollviewButtons )
        {
            if ( button.targetAbility.CurrentAbility == AbilityType.PowerMonkey )
            {
                return button;
            }
        }
        return null;
    }

    /// <summary>
    /// Prefers the first empty slot that is unlocked. Failing that, it returns the first filled
    /// slot whose ability is not PowerMonkey, without checking whether that slot is unlocked; if
    /// neither exists it returns null.
    /// </summary>
    public UIAbilityButtonv3 GetFirstEquipButton()
    {
        if ( m_equippedButtons != null ) 
        {
            foreach (var button in m_equippedButtons)
            {
                if ( button.targetAbility == null && m_equippedButtons.IndexOf( button ) < AbilityController.CurrentAbilitySlotsUnlocked )
                {
                    return button;
                }
            }
            
            foreach ( var button in m_equippedButtons )
            {
                if ( button.targetAbility != null && button.targetAbility.CurrentAbility != AbilityType.PowerMonkey )
                {
                    return button;
                }
            }
        }
        return null;
    }
}
