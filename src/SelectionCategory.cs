/// <summary>
/// The kinds of UI selection; blocking one blocks every group of that kind.
/// </summary>
public enum SelectionCategory
{
    Main
}
