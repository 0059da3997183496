/// <summary>
/// A slot row of the hangar's loop lists. It binds to its manager and data index as every
/// ScrollLoopItem does.
/// </summary>
public class ScrollLoopSubItem : ScrollLoopItem
{
}
