/*
 * Shows the player's artifacts as pooled widgets, along with a count of equipped artifacts against
 * slots, a divider after the first equipped-count widgets and an add-slot button. Activate
 * subscribes PopulateArtifacts to ArtifactController changes and Deactivate removes it, so the
 * list refreshes while the tab is open. PopulateArtifacts sorts the artifacts, reuses or spawns
 * one widget per artifact and hides the rest.
 */
using System;
using System.Collections.Generic;
using Fentetix;
using PlayFab;
using UnityEngine;

public class UIArtifactTab : UISubcanvas 
{
	public UnityEngine.UI.LayoutGroup artifactLayout;
	public GameObject widgetPrototype;
	public GameObject numArtifactTextRow;
	public Transform dividerTransform;
	public Transform addSlotButtonTransform;

    public I2.Loc.LocalizationParamsManager numEquipTextParam;
    public I2.Loc.LocalizationParamsManager numArtifactTextParam;

    public UITabArrowIndicator tabController;

	List<UIArtifactWidget> m_widgets = new List<UIArtifactWidget>();

	bool m_init;
	
	protected override void Activate()
	{
		base.Activate();

        // Each Activate adds one subscription, so Activate and Deactivate must alternate to keep a
        // single handler.
        ArtifactController.instance.OnArtifactChange += PopulateArtifacts;

        if ( !m_init )
		{
			var pool = M8.PoolController.CreatePool("ArtifactWidget");
			// The pool starts with 20 widgets and grows to one per artifact a player can own.
			pool.AddType(widgetPrototype.transform, 20, ArtifactController.MAX_ARTIFACT_COUNT);
			m_init = true;
		}

		PopulateArtifacts();

		for ( int i = 0; i < m_widgets.Count; i++ )
			m_widgets[i].OnActivate();
    }

	protected override void Deactivate()
	{
		base.Deactivate();

	    if ( ArtifactController.instance != null )
	    {
	        ArtifactController.instance.OnArtifactChange -= PopulateArtifacts;
	    }

	    for (int i = 0; i < m_widgets.Count; i++)
			m_widgets[i].OnDeactivate();
    }

    /// <summary>
    /// Returns true when the ArtifactMenuSeen tutorial is not enabled. Otherwise, once the player
    /// owns an artifact or has a prestige level above zero, it enables tab button 2, marks the
    /// tutorial complete and returns true; before that it returns false.
    /// </summary>
    public bool CheckFTEVisible()
    {
        if( !TutorialController.IsTutorialEnabled(TutorialType.ArtifactMenuSeen) )
        {
            return true;
        }

        if( ArtifactController.instance.GetAllArtifacts().Count > 0 || PrestigeController.Level > 0 )
        {
            tabController.EnableButton( 2 );
            TutorialController.MarkTutorialComplete(TutorialType.ArtifactMenuSeen );
            return true;
        }
        else
        {
            return false;
        }
    }

    public void PopulateArtifacts()
	{
		ArtifactController.instance.SortArtifacts();
		List<ArtifactData> artifacts = ArtifactController.instance.GetAllArtifacts();
		int numEquipped = ArtifactController.instance.GetActiveArtifacts().Count;

		numEquipTextParam.SetParameterValue( Localizer.NUM_KEY, numEquipped + " / " + ArtifactController.instance.numArtifactSlots, true );
        // The total-owned row appears only when the player has 25 or more artifacts.
        if( ArtifactController.instance.GetAllArtifacts().Count >= 25 )
        {
            numArtifactTextRow.SetActive( true );
            numArtifactTextParam.SetParameterValue( Localizer.NUM_KEY, ArtifactController.instance.GetAllArtifacts().Count + " / " + ArtifactController.MAX_ARTIFACT_COUNT, true );
        }
        else
        {
            numArtifactTextRow.SetActive( false );
        }

		UIArtifactWidget widget;

		for ( int i = 0; i < artifacts.Count; i++ )
		{
			widget = null;
			if ( i >= m_widgets.Count )
			{
				widget = M8.PoolController.Spawn("ArtifactWidget", widgetPrototype.name, widgetPrototype.name, artifactLayout.transform ).GetComponent<UIArtifactWidget>();
				m_widgets.Add( widget );
			}
			else
				widget = m_widgets[i];

			widget.SetTargetArtifact( artifacts[i] );
            widget.parentTab = this;
			widget.UpdateView();

			widget.gameObject.SetActive( true );
		}

		for ( int i = artifacts.Count; i < m_widgets.Count; i++ )
			m_widgets[i].gameObject.SetActive( false );

		// Sets the sibling order. Widgets take indexes 0 to n-1, then the divider moves to index
		// numEquipped, then the add-slot button moves to the front. Example: with 3 equipped the
		// order becomes add-slot, three widgets, divider, then the remaining widgets.
		for ( int i = 0; i < m_widgets.Count; i++ )
			m_widgets[i].transform.SetSiblingIndex( i );

		dividerTransform.SetSiblingIndex( numEquipped );
		addSlotButtonTransform.SetAsFirstSibling();

		bool slotsAtMax = ArtifactController.instance.numArtifactSlots >= ArtifactController.MAX_NUM_SLOTS;
		addSlotButtonTransform.gameObject.SetActive( !slotsAtMax );
	}

	public void OnAddSlotButton()
	{
		if ( ArtifactController.instance.artifactSlotsUnlocked < 10 )
		{
			// The price rises linearly with slots already bought: base cost times (unlocked + 3).
			// Example: with 2 unlocked the price is 5 times the base cost. At 10 or more unlocked,
			// a max-reached popup is shown instead.
			int price = GameBalance.gameBalance.ArtifactSlotRunicCost * (ArtifactController.instance.artifactSlotsUnlocked + 3);

            UISpendRunicPopup.CreateModal( "UI_POPUP/SPENDRUNIC_ART_SLOT_TITLE", "UI_POPUP/SPENDRUNIC_ART_SLOT_BODY", "AddArtifactSlot", price, IncreaseSlots, null, true );
		}
        else
        {
            UISimplePopup.CreatePopup("UI_POPUP/MAX_ARTIFACTS_REACHED_TITLE", "UI_POPUP/MAX_ARTIFACTS_REACHED_BODY" );
        }
	}

    public void WhenTrashAllButton()
    {
        UISimplePopup.CreatePopup_TwoButton( "ARTIFACT/ACTION_TRASH_ALL_TITLE", "ARTIFACT/ACTION_TRASH_ALL_DESC", false, () =>
       {
           ArtifactController.instance.TrashAllUnlocked();
       } );
    }

	void IncreaseSlots()
	{
		// Raises the unlocked slot count by one and redraws the list at once.
		ArtifactController.instance.RestoreArtifactSlots( ArtifactController.instance.artifactSlotsUnlocked + 1 );
		PopulateArtifacts();
	}
}
