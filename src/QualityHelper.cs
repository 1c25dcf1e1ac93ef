/*
 * Shows a GameObject only while the current graphics quality setting is in the qualityLevel list,
 * and re-checks on each quality change.
 */
using System.Collections.Generic;
using UnityEngine;

public class QualityHelper : MonoBehaviour
{
    public GameObject GameObjectInstance;
    public List<QualityLevel> qualityLevel;
    private void Start()
    {
        GameData.QualityChange += CheckQualitySetting;
        // The immediate check applies the current setting, since the event fires only on later
        // changes.
        CheckQualitySetting();
    }

    private void OnDestroy()
    {
        GameData.QualityChange -= CheckQualitySetting;
    }

    private void CheckQualitySetting()
    {
        bool shouldEnable = false;
        // The stored setting is cast to QualityLevel, so list entries must use the same numbering.
        if (qualityLevel.Contains((QualityLevel)GameData.gfxQualitySetting))
        {
            shouldEnable = true;
        }
        GameObjectInstance.SetActive(shouldEnable);

    }
}
