/*
 * Holds one row of a job summary screen as settable string properties, plus two fixed six-slot
 * arrays that back the table columns. Each ColNHeader and ColNValue property reads and writes one
 * slot of those arrays, so a value set by name shows through ColHeaders or ColValues, and the
 * reverse. DisplayTemplate picks the template for the row, and ElementsVisible stays null until it
 * is set.
 */
using System;
using Evvinia.Controls;

namespace Evvinia.CEApp.Forms
{
	/// <summary>
	/// One row of the job summary screens. DisplayTemplate names the JobSummary template that shows the row;
	/// the other properties are the columns the templates bind to by name.
	/// </summary>
	public class SummaryElement : ITemplateGen
	{
		/// <summary>
		/// Size of both column arrays. Col1 to Col6 map to indexes 0 to 5, so raising this adds
		/// slots that no named property reaches.
		/// </summary>
		private const int MaxColumns = 6;

		/// <summary>
		/// Created once and never replaced. ColHeaders hands out this same array, so writing into
		/// it changes what Col1Header to Col6Header return, and slots never set read as null.
		/// </summary>
		private readonly string[] colHeaders = new string[MaxColumns];
		private readonly string[] colValues = new string[MaxColumns];

		public SummaryElement(string displayTemplate)
		{
			DisplayTemplate = displayTemplate;
		}

		#region ITemplateGen

		public String DisplayTemplate { get; set; }

		public Nullable<Boolean> ElementsVisible { get; set; }

		#endregion

		public string AttributeLabel { get; set; }
		public string AttributeValue { get; set; }

		public string JobDescription { get; set; }
		public string Cust1 { get; set; }
		public string Cust2 { get; set; }

		public string RequiredTime { get; set; }
		public string EstimatedArrivalTime { get; set; }

		public string Addressee { get; set; }
		public string Address { get; set; }
		public string Postcode { get; set; }

		public string ContactName { get; set; }
		public string PhoneNumber1 { get; set; }
		public string PhoneNumber2 { get; set; }

		public string RejectMessage { get; set; }

		#region Table columns

		/// <summary>
		/// Column headers of the table templates (Col1Header ... Col6Header).
		/// </summary>
		public string[] ColHeaders
		{
			get { return colHeaders; }
		}

		/// <summary>
		/// Column values of the table templates (Col1Value ... Col6Value).
		/// </summary>
		public string[] ColValues
		{
			get { return colValues; }
		}

		/// <summary>
		/// The index is the column number minus one: Col3Header reads and writes colHeaders[2].
		/// </summary>
		public string Col1Header { get { return colHeaders[0]; } set { colHeaders[0] = value; } }
		public string Col2Header { get { return colHeaders[1]; } set { colHeaders[1] = value; } }
		public string Col3Header { get { return colHeaders[2]; } set { colHeaders[2] = value; } }
		public string Col4Header { get { return colHeaders[3]; } set { colHeaders[3] = value; } }
		public string Col5Header { get { return colHeaders[4]; } set { colHeaders[4] = value; } }
		public string Col6Header { get { return colHeaders[5]; } set { colHeaders[5] = value; } }

		public string Col1Value { get { return colValues[0]; } set { colValues[0] = value; } }
		public string Col2Value { get { return colValues[1]; } set { colValues[1] = value; } }
		public string Col3Value { get { return colValues[2]; } set { colValues[2] = value; } }
		public string Col4Value { get { return colValues[3]; } set { colValues[3] = value; } }
		public string Col5Value { get { return colValues[4]; } set { colValues[4] = value; } }
		public string Col6Value { get { return colValues[5]; } set { colValues[5] = value; } }

		#endregion
	}
}
