/// <summary>
/// Declares an internal class with no members and no behaviour.
/// </summary>
internal class EmptyMarker {
}
