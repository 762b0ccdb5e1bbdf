/*
 * KeepSource is 0 and the default value, Top is 1, Bottom is 2.
 */
namespace Briradex.Export {
	internal enum FieldOrder {
		KeepSource = 0,
		Top,
		Bottom,
	}
}
