/*
 * Defines an asset, created from the editor menu, that holds a list of string keys paired with
 * delayed-load asset references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Trisibo;

[Serializable]
public class AssetPackage
{
    public string AssetKey;
    public DelayedAsset AssetContent;
}

[CreateAssetMenu(menuName = "ScriptableObject/AssetReference")]
public class AssetReference: ScriptableObject
{
    public List<AssetPackage> AssetPackages = new List<AssetPackage>();
}
