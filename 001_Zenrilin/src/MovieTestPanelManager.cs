/// <summary>
/// Movie test panel whose lifecycle methods are empty and whose widget events are routed by widget
/// name.
/// </summary>
public class MovieTestPanelManager : UIPanelManager {
	public MovieTestPanelManager ()
	{
	}

	protected override void Awake ()
	{
	}

	void Update ()
	{
		
	}

	void Start ()
	{

	}

	protected override void HandleButton (UIWidgetActionButton caller)
	{
		// With no cases, button presses never reach the base handler.
		switch (caller.name) {
		}
	}

	protected override void HandleSlider (UIWidgetActionSlider caller)
	{
		switch (caller.name) {
		// A widget with an empty name is ignored; every other name goes to the base handler.
		case "":
			break;
		default:
			base.HandleSlider (caller);
			break;
		}
	}

	protected override void HandleToggle (UIWidgetActionToggle caller)
	{
		switch (caller.name) {
		case "":
			break;
		default:
			base.HandleToggle (caller);
			break;
		}
	}
}
