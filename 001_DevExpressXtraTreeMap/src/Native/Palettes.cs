/*
 * Names the built-in palettes for display and looks them up by name; the dictionary is keyed by
 * palette instance, with the display name as value.
 */
using System.Collections.Generic;

namespace DevExpress.XtraTreeMap.Native {
	public static class Palettes {
		/// <summary>
		/// Public and mutable, so entries added elsewhere also show up in GetNames and GetPalette.
		/// </summary>
		public static Dictionary<Palette, string> ListPalettes = new Dictionary<Palette, string>() {
			{Palette.OfficePalette, "Office"},
			{Palette.Office2013Palette, "Office 2013"},
			{Palette.Office2016Palette, "Office 2016"},
			{Palette.Office2019Palette, "Office 2019"},
			{Palette.DXTreeMapPalette, "DXTreeMap"},
			{Palette.ChameleonPalette, "Chameleon"},
				{Palette.InAFogPalette, "In A Fog"},
				{Palette.NatureColorsPalette, "Nature Colors"},
				{Palette.NorthernLightsPalette, "Northern Lights"},
				{Palette.PastelKitPalette, "Pastel Kit"},
				{Palette.TerracottaPiePalette, "Terracotta Pie"},
				{Palette.TheTreesPalette, "The Trees"},
				{Palette.BlueWarmPalette, "Blue Warm"},
				{Palette.BluePalette, "Blue"},
				{Palette.BlueIIPalette, "Blue II"},
				{Palette.BlueGreenPalette, "Blue Green"},
				{Palette.GreenPalette, "Green"},
				{Palette.GreenYellowPalette, "Green Yellow"},
				{Palette.YellowPalette, "Yellow"},
				{Palette.YellowOrangePalette, "Yellow Orange"},
				{Palette.OrangePalette, "Orange"},
				{Palette.OrangeRedPalette, "Orange Red"},
				{Palette.RedOrangePalette, "Red Orange"},
				{Palette.RedPalette, "Red"},
				{Palette.RedVioletPalette, "Red Violet"},
				{Palette.VioletPalette, "Violet"},
				{Palette.VioletIIPalette, "Violet II"},
				{Palette.MarqueePalette, "Marquee"},
				{Palette.SlipstreamPalette, "Slipstream"}
		};

		/// <summary>
		/// Names come in the dictionary's enumeration order.
		/// </summary>
		public static List<string> GetNames() {
			List<string> names = new List<string>();
			foreach (string name in ListPalettes.Values)
				names.Add(name);
			return names;
		}

		/// <summary>
		/// Linear search with ordinal, case-sensitive comparison; an unknown name gives null.
		/// </summary>
		public static Palette GetPalette(string name) {
			foreach (KeyValuePair<Palette, string> pair in ListPalettes)
				if(pair.Value == name)
					return pair.Key;
			return null;
		}
	}
}
