using System;
using System.Collections.Generic;
using System.Globalization;
using DevExpress.Utils;

namespace DevExpress.XtraTreeMap.Native {
	/// <summary>
	/// The group members of a flat adapter, outermost first. Its string form joins them with ';'.
	/// </summary>
	public class GroupDataMemberCollection : NotificationCollection<string> {
		const char Separator = ';';
		public GroupDataMemberCollection() {
		}
		public GroupDataMemberCollection(string serialized) {
			foreach(string member in serialized.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries))
				Add(member.Trim());
		}
		public override string ToString() {
			return string.Join(Separator.ToString(), this);
		}
	}
	/// <summary>
	/// Numbers such as range stops. Its string form joins them in the invariant culture with ';'.
	/// </summary>
	public class DoubleCollection : NotificationCollection<double> {
		const char Separator = ';';
		public DoubleCollection() {
		}
		public DoubleCollection(string serialized) {
			if(serialized == null)
				return;
			foreach(string number in serialized.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries))
				Add(double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture));
		}
		public override string ToString() {
			List<string> numbers = new List<string>();
			foreach(double number in this)
				numbers.Add(number.ToString("R", CultureInfo.InvariantCulture));
			return string.Join(Separator.ToString(), numbers);
		}
	}
}
