/// <summary>
/// Resource folders that prefabs are loaded from.
/// </summary>
public enum ResourcesCollection
{
    UI,
    Fight
}
