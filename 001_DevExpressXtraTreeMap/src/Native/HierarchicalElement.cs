/*
 * Defines the base of every model element: an owner link that carries change notices, skin lookup
 * and cloning. A change raised on any element walks up through its owners; the inner control at
 * the top also tells its container Changing, or Changed and then Invalidate. Clone needs a
 * subclass to supply an empty object through CreateObjectForCloneCore and to copy state in
 * AssignCore. ElementHelper creates styles with an owner and item collections with a change
 * handler.
 */
using System;
using DevExpress.Skins;
using DevExpress.TreeMap;
using DevExpress.Utils;

namespace DevExpress.XtraTreeMap.Native {
	public enum UpdateType {
		Data,
		Appearance,
		Layout,
		NonSpecific,
	}
	public interface ISupportPropertyChanged {
		void PropertyChanging();
		void PropertyChanged(UpdateType updateType);
	}
	public interface IOwnedElement {
		HierarchicalElement Owner { get; set; }
	}
	public interface IItemsHolder<T> where T : IOwnedElement, IHierarchicalItem {
		HierarchicalItemCollectionBase<T> Items { get; }
		void PropertyChanging();
		void PropertyChanged(UpdateType updateType);
	}
	public interface IHierarchicalControlSkinProvider : ISkinProvider {
		bool IsSkinActive { get; }
	}
	/// <summary>
	/// A part of a control's model. Changes rise through the owners to the inner control, whose owner (the view
	/// controller) updates the view and whose container is told Changing, Changed and Invalidate.
	/// </summary>
	public abstract class HierarchicalElement : IOwnedElement, IDisposable {
		HierarchicalElement owner;
		protected HierarchicalElement() {
		}
		protected HierarchicalElement(HierarchicalElement owner) {
			this.owner = owner;
		}
		/// <summary>
		/// Setting the same owner does nothing; otherwise OnOwnerChanged gets both the old and the
		/// new owner after the field is updated.
		/// </summary>
		public HierarchicalElement Owner {
			get { return owner; }
			set {
				if(owner == value)
					return;
				HierarchicalElement oldOwner = owner;
				owner = value;
				OnOwnerChanged(oldOwner, value);
			}
		}
		/// <summary>
		/// Only an inner control has a container; every other element gets null here.
		/// </summary>
		ITreeMapContainer Container {
			get {
				InnerHierarchicalControlBase control = this as InnerHierarchicalControlBase;
				return control == null ? null : control.Container;
			}
		}
		protected void ProcessChanged(UpdateType updateType) {
			RaiseChanged(updateType);
		}
		protected void ApplyPropertyChanging() {
			RaiseChanging();
		}
		/// <summary>
		/// Recurses up the owner chain first, so the topmost element's container is told before the
		/// call returns.
		/// </summary>
		internal virtual void RaiseChanging() {
			if(owner != null)
				owner.RaiseChanging();
			if(Container != null)
				Container.Changing();
		}
		/// <summary>
		/// Changed and then Invalidate, so the container updates and then repaints.
		/// </summary>
		internal virtual void RaiseChanged(UpdateType updateType) {
			if(owner != null)
				owner.RaiseChanged(updateType);
			if(Container != null) {
				Container.Changed();
				Container.Invalidate();
			}
		}
		/// <summary>
		/// The nearest skin provider: the element itself (an inner control) or one of its owners.
		/// </summary>
		protected internal virtual IHierarchicalControlSkinProvider GetSkinProvider() {
			IHierarchicalControlSkinProvider provider = this as IHierarchicalControlSkinProvider;
			if(provider != null)
				return provider;
			return owner == null ? null : owner.GetSkinProvider();
		}
		protected virtual void OnOwnerChanged(HierarchicalElement oldOwner, HierarchicalElement newOwner) {
		}
		protected virtual void AssignCore(HierarchicalElement obj) {
		}
		/// <summary>
		/// The default throws, so calling Clone on a type that doesn't override it fails with the
		/// type's name in the message.
		/// </summary>
		protected virtual HierarchicalElement CreateObjectForCloneCore() {
			throw new NotSupportedException(GetType().Name + " can't be cloned.");
		}
		protected virtual void DisposeOverride() {
		}
		/// <summary>
		/// The new object copies from this one, so AssignCore must read everything it needs from
		/// its argument.
		/// </summary>
		public HierarchicalElement Clone() {
			HierarchicalElement clone = CreateObjectForCloneCore();
			clone.AssignCore(this);
			return clone;
		}
		public void Dispose() {
			DisposeOverride();
		}
	}
	public static class ElementHelper {
		/// <summary>
		/// Requires a public parameterless constructor; the style's owner is set before it is
		/// returned.
		/// </summary>
		public static T CreateStyle<T>(HierarchicalElement owner) where T : HierarchicalElement, new() {
			T style = new T();
			style.Owner = owner;
			return style;
		}
		/// <summary>
		/// The handler is subscribed but the owner is not set; callers set it through
		/// IOwnedElement.
		/// </summary>
		public static TCollection CreateItemsCollection<TCollection, TItem>(CollectionChangedEventHandler<TItem> changed)
			where TCollection : HierarchicalItemCollectionBase<TItem>, new()
			where TItem : IOwnedElement, IHierarchicalItem {
			TCollection collection = new TCollection();
			collection.CollectionChanged += changed;
			return collection;
		}
		/// <summary>
		/// A null element is skipped.
		/// </summary>
		public static void ChangeOwner(HierarchicalElement owner, HierarchicalElement element) {
			if(element != null)
				element.Owner = owner;
		}
	}
}
