/// <summary>
/// Shows a card's title in a label and rewrites it whenever the card raises OnTitleSet; it
/// unsubscribes only after the base cleanup on free.
/// </summary>
public class TitleCardTemplateComponent : LabelCardTemplateComponent
{
	#region Methods

	protected override IStringLibraryReader GetText( Card a_card )
	{
		return a_card.Title;
	}

	public override void SetCard( Card a_card )
	{
		a_card.OnTitleSet += OnTitleSet;
		base.SetCard( a_card );
	}

	protected override void OnFree( Card a_card )
	{
		base.OnFree( a_card );
		a_card.OnTitleSet -= OnTitleSet;
	}

	void OnTitleSet( Card a_card, IStringLibraryReader a_reader )
	{
		UpdateText( a_card );
	}
	#endregion
}
