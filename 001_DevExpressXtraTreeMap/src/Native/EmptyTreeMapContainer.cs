/*
 * A do-nothing ITreeMapContainer for inner controls built without a host: notifications are
 * ignored, and skin, design mode, listener and services report off or null.
 */
namespace DevExpress.XtraTreeMap.Native {
	using DevExpress.XtraPrinting;
	using System;
	using System.Drawing;

	public class EmptyTreeMapContainer : ITreeMapContainer {
		public void Changed() { }
		public void Changing() { }
		public void Invalidate() { }
		public bool IsSkinActive { get { return false; } }
		public ITreeMapEventsListener EventsListener { get { return null; } }
		public bool DesignMode { get { return false; } }
		/// <summary>
		/// Bounds are 400 by 200 at the origin.
		/// </summary>
		public Rectangle ClientRectangle { get { return new Rectangle(Point.Empty, InnerHierarchicalControlBase.DefaultMapControlSize); } }
		public ComponentExporter CreateComponentExporter() { return null; }
		public IServiceProvider ServiceProvider { get { return null; } }
	}
}
