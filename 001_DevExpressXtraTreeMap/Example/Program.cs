using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeMap;

namespace TreeMapExample {
	/// <summary>
	/// One form: a tree map of an item storage with two groups, and a sunburst of a flat adapter over a DataTable.
	/// </summary>
	static class Program {
		static TreeMapItem Group(string label, params object[] leaves) {
			TreeMapItem group = new TreeMapItem(0, label);
			for(int i = 0; i < leaves.Length; i += 2)
				group.Children.Add(new TreeMapItem(Convert.ToDouble(leaves[i + 1]), (string)leaves[i]));
			return group;
		}
		[STAThread]
		static void Main() {
			TreeMapItemStorage storage = new TreeMapItemStorage();
			storage.Items.Add(Group("Fruit", "Apples", 40, "Pears", 25, "Plums", 10));
			storage.Items.Add(Group("Vegetables", "Carrots", 30, "Beans", 15));
			TreeMapControl treeMap = new TreeMapControl { Dock = DockStyle.Left, Width = 400, DataAdapter = storage };

			DataTable sales = new DataTable();
			sales.Columns.Add("Region", typeof(string));
			sales.Columns.Add("Country", typeof(string));
			sales.Columns.Add("Sales", typeof(double));
			sales.Rows.Add("Europe", "France", 30);
			sales.Rows.Add("Europe", "Italy", 20);
			sales.Rows.Add("Asia", "Japan", 35);
			sales.Rows.Add("Asia", "India", 15);
			SunburstFlatDataAdapter adapter = new SunburstFlatDataAdapter { DataSource = sales, LabelDataMember = "Country", ValueDataMember = "Sales" };
			adapter.GroupDataMembers.Add("Region");
			SunburstControl sunburst = new SunburstControl { Dock = DockStyle.Fill, DataAdapter = adapter };

			Form form = new Form { Text = "Tree map and sunburst", ClientSize = new Size(800, 400) };
			form.Controls.Add(sunburst);
			form.Controls.Add(treeMap);
			Application.Run(form);
		}
	}
}
