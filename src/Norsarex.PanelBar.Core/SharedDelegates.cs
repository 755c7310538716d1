/*
 * Declares the hash callback type that Utility.CheckLicense takes as its last parameter.
 */
namespace Norsarex.PanelBar.Core {
	internal delegate bool LicenseKeyHash(string first, string second, ref uint result);
}
