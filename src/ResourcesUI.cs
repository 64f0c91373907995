/// <summary>
/// UI prefabs loadable through ResourcesManager under the UI collection.
/// </summary>
public enum ResourcesUI
{
    CanvasConfirmation,
    CanvasNoAd,
    CanvasRecruitTavern,
    HighlightMedium,
    TutoHandUI,
    CanvasTutoMessage,
    CanvasTavern,
    LocationNodeView,
    LocationLinkView,
    ChooseLocationButton,
    LeaderLootCanvas
}
