/*
 * Keeps an item's own state and holds items in owner-aware collections that report changes. An
 * item's setters go through its owner's PropertyChanging and PropertyChanged(Data), and a
 * collection hands its owner to each item it holds and raises CollectionChanged for each edit.
 * Between BeginUpdate and EndUpdate, edits only set a flag, and the last EndUpdate raises one
 * Changed event for them all. Assign uses that batching to replace items with clones, while
 * AddInternal fills a collection without any event.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DevExpress.TreeMap;
using DevExpress.Utils;

namespace DevExpress.XtraTreeMap.Native {
	/// <summary>
	/// The state an item keeps: its own value, label, tag, group value and children. A change goes to the owning
	/// item as PropertyChanging/PropertyChanged(Data).
	/// </summary>
	public class HierarchicalItemBehavior {
		/// <summary>
		/// Receives the Changing and Changed notices for each effective change of value, label or
		/// tag.
		/// </summary>
		readonly ISupportPropertyChanged owner;
		readonly IList<IHierarchicalItem> children;
		readonly object groupValue;
		double value;
		object label;
		object tag;
		/// <summary>
		/// Keeps the passed children list itself, so changes made to that list are seen here.
		/// </summary>
		public HierarchicalItemBehavior(ISupportPropertyChanged owner, IList<IHierarchicalItem> children, double value, object label, object tag, object groupValue) {
			this.owner = owner;
			this.children = children;
			this.value = value;
			this.label = label;
			this.tag = tag;
			this.groupValue = groupValue;
		}
		public string TypeNameSerializable { get { return owner.GetType().Name; } }
		public IList<IHierarchicalItem> Children { get { return children; } }
		/// <summary>
		/// Set only in the constructor; a group value can't be changed later.
		/// </summary>
		public object GroupValue { get { return groupValue; } }
		public object Tag {
			get { return tag; }
			set { SetValue(ref tag, value); }
		}
		public object Label {
			get { return label; }
			set { SetValue(ref label, value); }
		}
		public double Value {
			get { return value; }
			// An equal value raises nothing; otherwise Changing comes before the write and
			// Changed(Data) after it.
			set {
				if(this.value == value)
					return;
				owner.PropertyChanging();
				this.value = value;
				owner.PropertyChanged(UpdateType.Data);
			}
		}
		/// <summary>
		/// object.Equals handles null on either side, so setting a label to an equal string raises
		/// no notice.
		/// </summary>
		void SetValue(ref object field, object newValue) {
			if(Equals(field, newValue))
				return;
			owner.PropertyChanging();
			field = newValue;
			owner.PropertyChanged(UpdateType.Data);
		}
		/// <summary>
		/// A group's value is the total of its children's values; a leaf's is its own.
		/// </summary>
		public double CalcTotalValue() {
			if(children.Count == 0)
				return value;
			double total = 0;
			foreach(IHierarchicalItem child in children)
				total += child.Value;
			return total;
		}
	}
	/// <summary>
	/// Items of one level. Items get the collection's owner as their owner; each change raises CollectionChanged,
	/// once for all changes between BeginUpdate and EndUpdate. AddInternal adds without an event.
	/// </summary>
	public abstract class HierarchicalItemCollectionBase<T> : Collection<T>, IList<IHierarchicalItem>, IOwnedElement where T : IOwnedElement, IHierarchicalItem {
		HierarchicalElement owner;
		/// <summary>
		/// Counts nested BeginUpdate calls; events are held back while it is above zero.
		/// </summary>
		int updateCount;
		bool changedInUpdate;
		public event CollectionChangedEventHandler<T> CollectionChanged;
		/// <summary>
		/// Setting the owner also passes it to every item already present.
		/// </summary>
		HierarchicalElement IOwnedElement.Owner {
			get { return owner; }
			set {
				owner = value;
				foreach(T item in Items)
					item.Owner = value;
			}
		}
		/// <summary>
		/// During an update the action and the item are dropped; only the flag records that
		/// something changed.
		/// </summary>
		void RaiseChanged(CollectionChangedAction action, T item) {
			if(updateCount > 0)
				changedInUpdate = true;
			else if(CollectionChanged != null)
				CollectionChanged(this, new CollectionChangedEventArgs<T>(action, item));
		}
		public void BeginUpdate() {
			updateCount++;
		}
		/// <summary>
		/// Begin, Begin, Add, End, End raises nothing at the first End (count 1) and one Changed
		/// with a default item at the second.
		/// </summary>
		public void EndUpdate() {
			if(--updateCount == 0 && changedInUpdate) {
				changedInUpdate = false;
				RaiseChanged(CollectionChangedAction.Changed, default(T));
			}
		}
		/// <summary>
		/// Writes to the inner list directly, bypassing InsertItem, so the owner is set but no
		/// event is raised.
		/// </summary>
		public void AddInternal(T item) {
			item.Owner = owner;
			Items.Add(item);
		}
		protected override void InsertItem(int index, T item) {
			item.Owner = owner;
			base.InsertItem(index, item);
			RaiseChanged(CollectionChangedAction.Add, item);
		}
		/// <summary>
		/// Replacing runs as a remove and then an insert, so outside an update it raises Remove and
		/// then Add, and the old item's owner is cleared.
		/// </summary>
		protected override void SetItem(int index, T item) {
			RemoveAt(index);
			Insert(index, item);
		}
		protected override void RemoveItem(int index) {
			T item = this[index];
			// The owner is cleared only after the item leaves the list, and the Remove event
			// carries that item.
			base.RemoveItem(index);
			item.Owner = null;
			RaiseChanged(CollectionChangedAction.Remove, item);
		}
		/// <summary>
		/// Clearing an empty collection raises nothing; otherwise every item loses its owner and
		/// one Clear event follows.
		/// </summary>
		protected override void ClearItems() {
			if(Count == 0)
				return;
			foreach(T item in Items)
				item.Owner = null;
			base.ClearItems();
			RaiseChanged(CollectionChangedAction.Clear, default(T));
		}
		/// <summary>
		/// Replaces the items with clones of the source's items.
		/// </summary>
		public void Assign(HierarchicalItemCollectionBase<T> source) {
			BeginUpdate();
			Clear();
			foreach(T item in source)
				Add((T)(object)((HierarchicalElement)(object)item).Clone());
			EndUpdate();
		}
		#region IList<IHierarchicalItem>
		/// <summary>
		/// The setter casts, so an item of another type throws InvalidCastException.
		/// </summary>
		IHierarchicalItem IList<IHierarchicalItem>.this[int index] {
			get { return this[index]; }
			set { this[index] = (T)value; }
		}
		bool ICollection<IHierarchicalItem>.IsReadOnly { get { return false; } }
		/// <summary>
		/// Items of another type are reported as absent rather than throwing.
		/// </summary>
		int IList<IHierarchicalItem>.IndexOf(IHierarchicalItem item) { return item is T ? IndexOf((T)item) : -1; }
		void IList<IHierarchicalItem>.Insert(int index, IHierarchicalItem item) { Insert(index, (T)item); }
		void ICollection<IHierarchicalItem>.Add(IHierarchicalItem item) { Add((T)item); }
		bool ICollection<IHierarchicalItem>.Contains(IHierarchicalItem item) { return item is T && Contains((T)item); }
		bool ICollection<IHierarchicalItem>.Remove(IHierarchicalItem item) { return item is T && Remove((T)item); }
		/// <summary>
		/// Writes one slot per item from arrayIndex on; an array that is too short throws
		/// IndexOutOfRangeException partway through.
		/// </summary>
		void ICollection<IHierarchicalItem>.CopyTo(IHierarchicalItem[] array, int arrayIndex) {
			foreach(T item in Items)
				array[arrayIndex++] = item;
		}
		/// <summary>
		/// Yields the same items in list order, typed as IHierarchicalItem.
		/// </summary>
		IEnumerator<IHierarchicalItem> IEnumerable<IHierarchicalItem>.GetEnumerator() {
			foreach(T item in Items)
				yield return item;
		}
		#endregion
	}
}
