/*
 * Flag set of grid line directions; HorizontalAndVertical is Horizontal and Vertical combined (1 |
 * 2 = 3).
 */
using System;

namespace Aga.Controls.Tree
{
	[Flags]
	public enum GridLineStyle
	{
		None = 0x0,
		Horizontal = 0x1,
		Vertical = 0x2,
		HorizontalAndVertical = 0x3,
	}
}
