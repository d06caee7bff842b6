// Stand-in for the outside general framework (DevExpress.Utils, DevExpress.Utils.Design): the tri-state boolean,
// tooltip info, colour helpers, toolbox attributes and the notifying collection with its change events.
using System;
using System.Collections;
using System.Collections.Generic;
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
	public class NotificationCollection<T> : IList<T> {
		readonly List<T> items = new List<T>();
		int updateCount;
		bool changedInUpdate;
		public event CollectionChangingEventHandler<T> CollectionChanging;
		public event CollectionChangedEventHandler<T> CollectionChanged;
		public int Count { get { return items.Count; } }
		public bool IsReadOnly { get { return false; } }
		public T this[int index] {
			get { return items[index]; }
			set {
				RaiseCollectionChanging(new CollectionChangingEventArgs<T>(CollectionChangedAction.Changed, value));
				T old = items[index];
				items[index] = value;
				OnRemoveComplete(index, old);
				OnInsertComplete(index, value);
			}
		}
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
		public void Add(T item) {
			Insert(items.Count, item);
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
		public void Insert(int index, T item) {
			RaiseCollectionChanging(new CollectionChangingEventArgs<T>(CollectionChangedAction.Add, item));
			items.Insert(index, item);
			OnInsertComplete(index, item);
		}
		public void RemoveAt(int index) {
			T item = items[index];
			RaiseCollectionChanging(new CollectionChangingEventArgs<T>(CollectionChangedAction.Remove, item));
			items.RemoveAt(index);
			OnRemoveComplete(index, item);
		}
		public bool Remove(T item) {
			int index = items.IndexOf(item);
			if(index < 0)
				return false;
			RemoveAt(index);
			return true;
		}
		public void Clear() {
			if(items.Count == 0)
				return;
			RaiseCollectionChanging(new CollectionChangingEventArgs<T>(CollectionChangedAction.Clear, default(T)));
			if(!OnClear())
				return;
			items.Clear();
			RaiseCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangedAction.Clear, default(T)));
		}
		public int IndexOf(T item) {
			return items.IndexOf(item);
		}
		public bool Contains(T item) {
			return items.Contains(item);
		}
		public void CopyTo(T[] array, int arrayIndex) {
			items.CopyTo(array, arrayIndex);
		}
		public IEnumerator<T> GetEnumerator() {
			return items.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return items.GetEnumerator();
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
