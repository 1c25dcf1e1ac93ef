/*
 * Serializable record of one item id and its level, with a string form of id followed by level.
 */
using System;

[Serializable]
public class PPSItemSaveData {
    public string itemId;
    public int level;

    public PPSItemSaveData() {}

    public PPSItemSaveData(string _id, int _level) {
	itemId = _id;
	level = _level;
    }

    public string GetStringContent() {
        return this.itemId + this.level.ToString();
    }
}
