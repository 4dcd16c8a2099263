using System;
using System.Runtime.InteropServices;

namespace MATSDK
{
	///<summary> A defined MAT data type for an event item
	///</summary>
	///<remarks>Contains optional keys:
	/// - name: Name, SKU, or Product ID of the item
	/// - unitPrice: The unit price of the item, or if multiple items, the unit price of one of the items in list
	/// - quantity: The quantity of items in order, or a singular quantity within a list of items
	/// - revenue: The gross revenue obtained on the order - the actual amount paid
	/// - attribute[1-5]: A generic attribute string that can hold any info
	///</remarks>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct MATItemIOS
	{
		/// <summary>
		/// The layout is sequential, so this field order must match the native struct field for
		/// field. Strings are marshalled as ANSI.
		/// </summary>
		public String name;
		public double unitPrice;
		public int quantity;
		public double revenue;
		public String attribute1;
		public String attribute2;
		public String attribute3;
		public String attribute4;
		public String attribute5;
	};
}
