using System.Collections.Generic;

/// <summary>
/// The team shop's order: by price, then by ID.
/// </summary>
public class CompositionComparer : IComparer<CompositionInformation>
{
    public int Compare(CompositionInformation x, CompositionInformation y)
    {
        int result = x.Price.CompareTo(y.Price);
        return result != 0 ? result : x.ID.CompareTo(y.ID);
    }
}
