/*
 * Holds every mob definition in one list; when initialised, each entry is named after its MobType
 * and given placeholder art for empty lists.
 */
using System.Collections.Generic;
using Fentetix;

/// <summary>
/// Every creature's definition, loaded once from Resources/ScriptableObjects/MobManagerData.
/// </summary>
public class MobManagerData : ScriptableSingleton<MobManagerData>
{
    public List<MobData> mobDataList = new List<MobData>();

    protected override void OnInit()
    {
        foreach (MobData data in mobDataList)
        {
            data.name = data.MobType.ToString();
            // Lists that already hold sprites or sounds keep them; only empty or null ones get the
            // Resources placeholder.
            data.LoadPlaceholderArt();
        }
    }
}
