/*
 * Wraps the elements found by a hit test and answers typed questions about them. GetHitObject
 * scans the array from its last entry to its first and returns the first element whose Object is
 * of the requested type, or null when none matches. Each property read repeats the scan.
 */
using System;
using DevExpress.XtraTreeMap.Native;

namespace DevExpress.XtraTreeMap {
	public abstract class HitInfoBase {
		readonly IHitTestableElement[] hitElements;
		internal HitInfoBase(IHitTestableElement[] hitElements) {
			this.hitElements = hitElements;
		}
		protected T GetHitObject<T>() where T : class {
			for(int i = hitElements.Length - 1; i >= 0; i--) {
				T result = hitElements[i].Object as T;
				if(result != null)
					return result;
			}
			return null;
		}
	}
	public class TreeMapHitInfo : HitInfoBase {
		public TreeMapItem TreeMapItem { get { return GetHitObject<TreeMapItem>(); } }
		/// <summary>
		/// True when the scan finds a hit element whose Object is a TreeMapItem.
		/// </summary>
		public bool InTreeMapItem { get { return TreeMapItem != null; } }
		internal TreeMapHitInfo(IHitTestableElement[] hitElements) : base(hitElements) { }
	}
	public class SunburstHitInfo : HitInfoBase {
		public SunburstItem SunburstItem { get { return GetHitObject<SunburstItem>(); } }
		public bool InSunburstItem { get { return SunburstItem != null; } }
		public SunburstCenterLabel CenterLabel { get { return GetHitObject<SunburstCenterLabel>(); } }
		public bool InCenterLabel { get { return CenterLabel != null; } }
		internal SunburstHitInfo(IHitTestableElement[] hitElements) : base(hitElements) { }
	}
}
