/*
 * Option sets for the bar. BuildFile writes DocType, Effect, ExpandMode and ScrollMode into the
 * page settings as ints, so their numbers must match the constants the generated script compares
 * against.
 */
namespace Norsarex.PanelBar.Core {
	public enum BehaviorConstants {
		None = 0,
		MixedScript = 1
	}
	
	public enum DocTypeConstants {
		None = 0,
		HTML401Quirks = 1,
		HTML401Transitional = 2,
		HTML401Strict = 3,
		XHTML10Transitional = 4,
		XHTML10Strict = 5,
		HTML5 = 6
	}
	
	public enum EffectConstants {
		None = 0,
		Slide = 1
	}
	
	public enum ExpandModeConstants {
		SingleGroupCalculatedHeight = 0,
		SingleGroupContentHeight = 1,
		MultiGroupContentHeight = 2
	}
	
	public enum GenerateConstants {
		BasicHTML = 0,
		ModernDHTML = 1
	}
	
	/// <summary>
	/// With no explicit values, these members are numbered from 0 in order.
	/// </summary>
	public enum IconPositionConstants {
		Above,
		Below,
		Left,
		Right
	}
		
	public enum ScrollModeConstants {
		CustomImagesOnClick = 0,
		CustomImagesOnMouseOver = 1,
		BrowserScrollBar = 2
	}
	
	internal enum ServerEventsConstants {
		Automatic = 0,
		Enabled = 1,
		Disabled = 2
	}
}
