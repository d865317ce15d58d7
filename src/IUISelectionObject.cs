/// <summary>
/// Something that can hold the UI selection, such as a selectable group or a game state.
/// </summary>
public interface IUISelectionObject
{
    SelectionCategory SelectionCategory { get; set; }
}
