/*
 * Holds a fixed palette of 31 opaque RGB colours, read by index 0 to 30.
 */
using System.Drawing;

namespace PelveVan
{
	// クラス colordata の定義
	public class colordata
	{
		/// <summary>
		/// Color.FromArgb with three arguments gives alpha 255, so every entry is fully opaque.
		/// Every component is one of 0, 51, 102, 153, 204 or 255. readonly stops the field from
		/// being pointed at another array but not entries from being replaced, and each colordata
		/// instance builds its own array. The trailing comments give each index and a two-letter
		/// label. Labels come in groups by first letter, each running G, B, R, C, Y, M, and the N
		/// group adds a seventh entry, NW. An index below 0 or above 30 throws
		/// IndexOutOfRangeException.
		/// </summary>
		public readonly Color[] colorval = {
                                               Color.FromArgb(153,204,153),		//  0  YG
                                               Color.FromArgb(153,153,204),		//  1  YB
                                               Color.FromArgb(204,153,153),		//  2  YR
                                               Color.FromArgb( 51,204,204),		//  3  YC
                                               Color.FromArgb(204,204, 51),		//  4  YY
                                               Color.FromArgb(204, 51,204),		//  5  YM
                                               Color.FromArgb( 0, 153,153),		//  6  MG
                                               Color.FromArgb(153,153,  0),		//  7  MB
                                               Color.FromArgb(153,  0,153),		//  8  MR
                                               Color.FromArgb(  0,  0,153),		//  9  MC
                                               Color.FromArgb(153,  0,  0),		//  10 MY
                                               Color.FromArgb( 0,  153,  0),	//  11 MM
                                               Color.FromArgb( 0, 204,204),		//  12 NG
                                               Color.FromArgb(204,204,  0),		//  13 NB
                                               Color.FromArgb(204,  0,204),		//  14 NR
                                               Color.FromArgb(0,    0,204),		//  15 NC
                                               Color.FromArgb(204,  0,  0),		//  16 NY
                                               Color.FromArgb(0,  204,  0),		//  17 NM
                                               Color.FromArgb(204,204,204),		//  18 NW
                                               Color.FromArgb(0,  102,102),		//  19 DG
                                               Color.FromArgb(102,102,  0),		//  20 DB
                                               Color.FromArgb(102,  0,102),		//  21 DR
                                               Color.FromArgb(0,    0,102),		//  22 DC
                                               Color.FromArgb(102,  0,  0),		//  23 DY
                                               Color.FromArgb(0,  102,  0),		//  24 DM
                                               Color.FromArgb(0,  255,  0),		//  25 BG
                                               Color.FromArgb(255,  0,  0),		//  26 BB
                                               Color.FromArgb(0,    0,255),		//  27 BR
                                               Color.FromArgb(255,  0,255),		//  28 BC
                                               Color.FromArgb(0,  255,255),		//  29 BY
                                               Color.FromArgb(255,255,  0)		//  30 BM
		                                   };
	}
}
