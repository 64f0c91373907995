public enum ResourcesUI
{
    CanvasConfirmation,
    CanvasNoAd,
    CanvasRecruitTavern,
    HighlightMedium,
    TutoHandUI,
    CanvasTutoMessage
}
