/// <summary>
/// A game state that can end a run: its menu, and the end-run menu it shows for how the run ended.
/// </summary>
public interface IEndRunGameState
{
    Menu DefaultMenu { get; }

    EndRunMenu GetEndRunMenu();
}
