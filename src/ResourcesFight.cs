/// <summary>
/// Fight prefabs loadable through ResourcesManager.
/// </summary>
public enum ResourcesFight
{
    TextFeedback
}
