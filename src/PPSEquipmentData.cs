using System.Collections.Generic;
using UnityEngine;

/// <summary>One kind of equipment and its chain of items.</summary>
public class PPSEquipmentData : ScriptableObject
{
    public PPSEquipment ppsEquipment;
    public List<PPSItem> ppsEquipments = new List<PPSItem>();
}
