/*
 * Keeps the binding settings for a flat data source and rebuilds the adapter's items whenever one
 * changes. The data source itself lives on the group controller; each setter first calls
 * PropertyChanging on the adapter, stores the value, then runs UpdateData, which wraps the
 * controller's UpdateData in BeginUpdate and EndUpdate on the adapter's items. Any change to
 * GroupDataMembers triggers the same rebuild.
 */
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Data.Helpers;
using DevExpress.TreeMap;
using DevExpress.TreeMap.Native;

namespace DevExpress.XtraTreeMap.Native {
	public class FlatDataAdapterBehavior<T> where T : IOwnedElement, IHierarchicalItem {
		readonly GroupDataMemberCollection groupDataMembers;
		readonly ISupportUpdateDataController groupController;
		readonly IItemsHolder<T> dataAdapter;
		string dataMember = string.Empty;
		string valueDataMember = string.Empty;
		string labelDataMember = string.Empty;
		public object DataSource {
			get { return groupController.DataSource; }
			set {
				if (groupController.DataSource == value) return;
				ApplyPropertyChanging();
				groupController.DataSource = value;
				UpdateData();
			}
		}
		public string DataMember {
			get { return dataMember; }
			set {
				if (dataMember == value) return;
				ApplyPropertyChanging();
				dataMember = value;
				UpdateData();
			}
		}
		public string ValueDataMember {
			get { return valueDataMember; }
			set {
				if (valueDataMember == value) return;
				ApplyPropertyChanging();
				valueDataMember = value;
				UpdateData();
			}
		}
		public string LabelDataMember {
			get { return labelDataMember; }
			set {
				if (labelDataMember == value) return;
				ApplyPropertyChanging();
				labelDataMember = value;
				UpdateData();
			}
		}
		public GroupDataMemberCollection GroupDataMembers {
			get { return groupDataMembers; }
		}
		/// <summary>
		/// Null or empty input is ignored, so the list cannot be cleared this way; otherwise the
		/// parsed members replace the current ones through the live collection, which triggers
		/// rebuilds.
		/// </summary>
		public string GroupDataMembersSerializable {
			get { return groupDataMembers.ToString(); }
			set {
				if (string.IsNullOrEmpty(value)) return;
				GroupDataMemberCollection collection = new GroupDataMemberCollection(value);
				groupDataMembers.Clear();
				groupDataMembers.AddRange(collection);
			}
		}
		public FlatDataAdapterBehavior(IItemsHolder<T> dataAdapter, ISupportUpdateDataController groupController) {
			this.dataAdapter = dataAdapter;
			this.groupController = groupController;
			this.groupDataMembers = new GroupDataMemberCollection();
			this.groupDataMembers.CollectionChanged += GroupsCollectionChanged;
		}
		void ApplyPropertyChanging() {
			dataAdapter.PropertyChanging();
		}
		void GroupsCollectionChanged(object sender, DevExpress.Utils.CollectionChangedEventArgs<string> e) {
			UpdateData();
		}
		public void UpdateData() {
			dataAdapter.Items.BeginUpdate();
			groupController.UpdateData();
			dataAdapter.Items.EndUpdate();
		}
		/// <summary>
		/// Each copy goes through a setter or the live collection, so every difference triggers a
		/// rebuild; DataSource is not copied.
		/// </summary>
		public void Assign(FlatDataAdapterBehavior<T> behavior) {
			DataMember = behavior.DataMember;
			ValueDataMember = behavior.ValueDataMember;
			LabelDataMember = behavior.LabelDataMember;
			GroupDataMembers.Clear();
			GroupDataMembers.AddRange(behavior.GroupDataMembers);
		}
	}
}
