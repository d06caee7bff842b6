// Stand-in for the outside general framework (DevExpress.Utils, DevExpress.Utils.Design): the tri-state boolean,
// tooltip info, colour helpers, toolbox attributes and the notifying collection with its change events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils {
	public enum DefaultBoolean {
		True,
		False,
		Default,
	}
	public class ToolTipControlInfo {
		public ToolTipControlInfo(object obj, string text) {
			Object = obj;
			Text = text;
		}
		public object Object { get; private set; }
		public string Text { get; private set; }
	}
	public static class GraphicUtils {
		/// <summary>
		/// Lays the (possibly translucent) foreColor over an opaque backColor and returns the opaque result.
		/// </summary>
		public static Color ApplyTransparency(Color backColor, Color foreColor) {
			double a = foreColor.A / 255.0;
			Func<int, int, int> mix = (b, f) => (int)Math.Round(f * a + b * (1 - a));
			return Color.FromArgb(255, mix(backColor.R, foreColor.R), mix(backColor.G, foreColor.G), mix(backColor.B, foreColor.B));
		}
	}
	[AttributeUsage(AttributeTargets.Class)]
	public class DXToolboxItemAttribute : Attribute {
		public DXToolboxItemAttribute(bool value) { }
	}
	[AttributeUsage(AttributeTargets.Class)]
	public class ToolboxTabNameAttribute : Attribute {
		public ToolboxTabNameAttribute(string tabName) { }
	}

	public enum CollectionChangedAction {
		Add,
		Remove,
		Changed,
		Clear,
	}
	public class CollectionChangedEventArgs<T> : EventArgs {
		/// <summary>
		/// This stub drops both action and element, so a handler cannot tell which change happened;
		/// DevExpress's CollectionChangedEventArgs keeps them as Action and Element.
		/// </summary>
		public CollectionChangedEventArgs(CollectionChangedAction action, T element) {
		}
	}
	public class CollectionChangingEventArgs<T> : CollectionChangedEventArgs<T> {
		public CollectionChangingEventArgs(CollectionChangedAction action, T element) : base(action, element) { }
	}
	public delegate void CollectionChangedEventHandler<T>(object sender, CollectionChangedEventArgs<T> e);
	public delegate void CollectionChangingEventHandler<T>(object sender, CollectionChangingEventArgs<T> e);

	/// <summary>
	/// A list that raises CollectionChanging before and CollectionChanged after each change; between BeginUpdate and
	/// EndUpdate the changes are gathered into one Changed event.
	/// </summary>
	public class NotificationCollection<T> : Collection<T> {
		int updateCount;
		bool changedInUpdate;
		public event CollectionChangingEventHandler<T> CollectionChanging;
		public event CollectionChangedEventHandler<T> CollectionChanged;
		public void BeginUpdate() {
			updateCount++;
		}
		public void EndUpdate() {
			if(--updateCount == 0 && changedInUpdate) {
				changedInUpdate = false;
				RaiseCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangedAction.Changed, default(T)));
			}
		}
		protected virtual void OnInsertComplete(int index, T value) {
			RaiseCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangedAction.Add, value));
		}
		protected virtual void OnRemoveComplete(int index, T value) {
			RaiseCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangedAction.Remove, value));
		}
		/// <summary>
		/// Called before the items go; returning false keeps them.
		/// </summary>
		protected virtual bool OnClear() {
			return true;
		}
		protected void RaiseCollectionChanging(CollectionChangingEventArgs<T> e) {
			if(updateCount == 0 && CollectionChanging != null)
				CollectionChanging(this, e);
		}
		protected void RaiseCollectionChanged(CollectionChangedEventArgs<T> e) {
			if(updateCount > 0)
				changedInUpdate = true;
			else if(CollectionChanged != null)
				CollectionChanged(this, e);
		}
		public void AddRange(IEnumerable<T> collection) {
			List<T> toAdd = new List<T>(collection);
			if(toAdd.Count == 0)
				return;
			RaiseCollectionChanging(new CollectionChangingEventArgs<T>(CollectionChangedAction.Add, default(T)));
			BeginUpdate();
			foreach(T item in toAdd)
				Add(item);
			EndUpdate();
		}
		protected override void InsertItem(int index, T item) {
			RaiseCollectionChanging(new CollectionChangingEventArgs<T>(CollectionChangedAction.Add, item));
			base.InsertItem(index, item);
			OnInsertComplete(index, item);
		}
		protected override void SetItem(int index, T item) {
			RaiseCollectionChanging(new CollectionChangingEventArgs<T>(CollectionChangedAction.Changed, item));
			T old = this[index];
			base.SetItem(index, item);
			OnRemoveComplete(index, old);
			OnInsertComplete(index, item);
		}
		protected override void RemoveItem(int index) {
			T item = this[index];
			RaiseCollectionChanging(new CollectionChangingEventArgs<T>(CollectionChangedAction.Remove, item));
			base.RemoveItem(index);
			OnRemoveComplete(index, item);
		}
		protected override void ClearItems() {
			if(Count == 0)
				return;
			RaiseCollectionChanging(new CollectionChangingEventArgs<T>(CollectionChangedAction.Clear, default(T)));
			if(!OnClear())
				return;
			base.ClearItems();
			RaiseCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangedAction.Clear, default(T)));
		}
	}
}
namespace DevExpress.Utils.Design {
	/// <summary>
	/// Shows a collection property as "(Collection)" in a property grid.
	/// </summary>
	public class CollectionTypeConverter : TypeConverter {
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			if(destinationType == typeof(string) && value is IEnumerable)
				return "(Collection)";
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
	[AttributeUsage(AttributeTargets.Property)]
	public class NonTestablePropertyAttribute : Attribute {
	}
}
