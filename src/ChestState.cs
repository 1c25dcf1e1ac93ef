/// <summary>
/// The state of one chest slot: closed is a slot that holds no chest (the chest creep only comes
/// while one is), locked a found chest whose timer runs, unlocked a chest that can be opened.
/// </summary>
public enum ChestState
{
    closed,
    locked,
    unlocked
}
