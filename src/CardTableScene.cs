using System;

/// <summary>
/// A scene that the card table can be in, by its name and where its bundle has it.
/// </summary>
[Serializable]
public class CardTableScene
{
    public string SceneName = "card_table";
    public SceneReference SceneReference = new SceneReference { SceneName = "card_table" };
}
