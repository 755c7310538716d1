/*
 * Delegate type: two strings in, bool out, plus a uint through ref.
 */
namespace Norsarex.PanelBar.Mvc {
	internal delegate bool StringPairCheck(string first, string second, ref uint result);
}
