namespace AnimationOrTween
{
	/// <summary>
	/// Tween animations can be played by events
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Selects which UI event starts a tween; the True and False variants fire only on that
		/// state.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
