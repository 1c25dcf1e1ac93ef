/*
 * Shows the game object tied to the active pickaxe's wrap-around glow level and hides the rest. It
 * refreshes at start and on every PickaxeController.PickaxeUpgraded event until the component is
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickaxeLevelGameObjectHelper : MonoBehaviour
{
    [System.Serializable]
    public struct LevelToGameObject
    {
        public int Level;
        public GameObject GameObjectInstance;
    }

    public List<LevelToGameObject> LevelGameObjectDefinitions = new List<LevelToGameObject>();

    // Start is called before the first frame update
    void Start()
    {
        PickaxeController.PickaxeUpgraded += UpdateLevelGameObjects;

        UpdateLevelGameObjects();
    }

    void OnDestroy()
    {
        PickaxeController.PickaxeUpgraded -= UpdateLevelGameObjects;
    }

    // Status, Level, etc... condition check.
    public void UpdateLevelGameObjects()
    {
        int pickaxeLevel = PickaxeController.GetWrapAroundLevelForGlow(PickaxeController.GetLevel(PickaxeController.ActivePickaxe));
        // Stays 0 when no entry matches, so the first entry becomes the fallback; if several
        // entries share the level, the last match is kept.
        int defaultObjIdx = 0;

        for (int i = 0; i < LevelGameObjectDefinitions.Count; i++)
        {
            if(LevelGameObjectDefinitions[i].Level == pickaxeLevel)
            {
                defaultObjIdx = i;
            }

            if(LevelGameObjectDefinitions[i].GameObjectInstance != null)
            {
                LevelGameObjectDefinitions[i].GameObjectInstance.SetActive(LevelGameObjectDefinitions[i].Level == pickaxeLevel);
            }
        }

        // At least one should be active
        if (LevelGameObjectDefinitions[defaultObjIdx].GameObjectInstance != null)
        {
            // For example, with levels 1, 2 and 3 and a glow level of 5, the loop turns all three
            // off, then entry 0 (level 1) is turned back on.
            LevelGameObjectDefinitions[defaultObjIdx].GameObjectInstance.SetActive(true);
        }
    }
}
