/*
 * Carries the selected items and groups to selection-changed handlers; both are stored as the
 * references passed in and exposed only as IEnumerable.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraTreeMap {
	public class SelectionChangedEventArgs : EventArgs {
		readonly IEnumerable selectedItems;
		readonly IEnumerable selectedGroups;
		public IEnumerable SelectedItems { get { return selectedItems; } }
		public IEnumerable SelectedGroups { get { return selectedGroups; } }
		public SelectionChangedEventArgs(IList selectedItems, SelectedGroupCollection selectedGroups) {
			this.selectedItems = selectedItems;
			this.selectedGroups = selectedGroups;
		}
	}
}
