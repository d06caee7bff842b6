// Stand-in for the outside licensing and "about" framework (DevExpress.Utils.About). No licence is ever granted:
// the provider always answers with a DemoOrNotLicensed licence, and ShowStatic reports that on standard error
// instead of showing a window, without blocking the program.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.Utils.About {
	public enum DXLicenseType {
		DemoOrNotLicensed,
	}
	public enum ProductKind {
		XtraTreeMap,
	}
	public class ProductStringInfoWin {
		public ProductStringInfoWin(string productName) { ProductName = productName; }
		public string ProductName { get; private set; }
	}
	public class ProductInfo {
		public ProductInfo(ProductKind kind, ProductStringInfoWin productString) {
			Kind = kind;
			ProductName = productString.ProductName;
		}
		public ProductKind Kind { get; private set; }
		public string ProductName { get; private set; }
	}
	public class DXLicense : License {
		readonly DXLicenseType licType;
		public DXLicense(DXLicenseType licType) { this.licType = licType; }
		public DXLicenseType LicType { get { return licType; } }
		public override string LicenseKey { get { return string.Empty; } }
		public override void Dispose() { }
	}
	public class DXWinLicenseProvider : LicenseProvider {
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
			return new DXLicense(DXLicenseType.DemoOrNotLicensed);
		}
	}
	public static class AboutHelper {
		static readonly HashSet<ProductKind> shown = new HashSet<ProductKind>();
		/// <summary>
		/// Reports once per product kind that the product runs unlicensed.
		/// </summary>
		public static void ShowStatic(ProductInfo info) {
			lock(shown) {
				if(!shown.Add(info.Kind))
					return;
			}
			Console.Error.WriteLine("{0}: not licensed (trial/demo use).", info.ProductName);
		}
	}
}
