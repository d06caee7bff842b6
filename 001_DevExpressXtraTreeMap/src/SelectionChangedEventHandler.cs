/*
 * Declares the handler delegate for selection changes, whose handlers receive
 * SelectionChangedEventArgs.
 */
namespace DevExpress.XtraTreeMap {
	public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}
