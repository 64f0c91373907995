/// <summary>
/// Faces the tutorial guard can show.
/// </summary>
public enum GuardExpression
{
    Happy,
    OhNo,
    Pointing
}
