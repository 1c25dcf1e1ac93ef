/*
 * Lists the biomes the player may see as buttons when the subcanvas activates. The first button is
 * cloned once, so there is one button per main biome. Biomes that are disabled and not marked
 * coming soon are skipped. Prestige biomes appear only when the prestige level reaches their tease
 * level or the biome is unlocked. Unused buttons are hidden.
 */
using Fentetix;
using System.Collections.Generic;
using UnityEngine;

public class UIBiomeSelectScreen : UISubcanvas
{
	public Transform buttonParent;
	public UIBiomeButton[] buttons;
	public Sprite tundraWinterThemedImage;

	private static bool s_dictPopulated = false;
	private static Sprite s_tundraWinterThemedImage;

    private List<BiomeData> biomesToShow = new List<BiomeData>();

	private bool m_buttonInit;

	protected override void Activate()
	{
		s_tundraWinterThemedImage = tundraWinterThemedImage;

		if( !s_dictPopulated ) {
			s_dictPopulated = true;
		}

        biomesToShow.Clear();
        foreach ( var item in Fentetix.ScriptableSingleton<BiomeManagerData>.Instance.mainBiomeIndexDictionary)
        {
            if (item.Value.IsBiomeDisabled && !item.Value.IsComingSoon)
                continue;
            else
            if (item.Value.IsPrestigeBiome)
            {
                if (PrestigeController.Level >= item.Value.PrestigeToTeaseInUI || BiomeController.IsBiomeUnlocked(item.Value.biomeType))
                {
                    biomesToShow.Add(item.Value);
                }
            }
            else
            {
                biomesToShow.Add(item.Value);
            }
        }
        
		if( !m_buttonInit )
		{
			// The array is sized to the whole dictionary, so it can hold every biome whatever the
			// filter. The scene's first button is kept, and every other slot is a clone of it
			// under buttonParent.
			UIBiomeButton[] newButtons = new UIBiomeButton[ Fentetix.ScriptableSingleton<BiomeManagerData>.Instance.mainBiomeIndexDictionary.Count ];
			newButtons[ 0 ] = buttons[ 0 ];

			for( int i = 1; i < newButtons.Length; ++i ) {
				newButtons[ i ] = Instantiate(buttons[0], buttonParent).GetComponent<UIBiomeButton>();
			}

			buttons = newButtons;

			m_buttonInit = true;
        }

        base.Activate();

        // Buttons are bound in the order of the filtered list, and only buttons that receive a
        // biome are shown and activated.
        for ( int i = 0; i < buttons.Length; i++ )
		{
			if ( i < biomesToShow.Count )
			{
				buttons[ i ].gameObject.SetActive( true );
				buttons[ i ].biomeIndex = biomesToShow[i].biomeType;
				buttons[ i ].biomeData = biomesToShow[ i ];
				buttons[ i ].Activate();
            }
			else
				buttons[ i ].gameObject.SetActive( false );
		}

		// check for biome FTE
		FTETutorial_8 tutorialObject = GameObject.FindObjectOfType< FTETutorial_8 >();
		// Tells the biome tutorial that the menu opened, if that tutorial object is present in the
		// scene. The scene search runs on every activation.
		if( tutorialObject != null ) {
			tutorialObject.OnOpenedBiomeMenu();
		}
	}

	protected override void Deactivate()
	{
		base.Deactivate();

		for ( int i = 0; i < buttons.Length; i++ )
			buttons[ i ].Deactivate();
	}
}
