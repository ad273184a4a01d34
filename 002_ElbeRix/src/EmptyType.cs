/// <summary>
/// Internal class that declares no members and no base type.
/// </summary>
internal class EmptyType
{
}
