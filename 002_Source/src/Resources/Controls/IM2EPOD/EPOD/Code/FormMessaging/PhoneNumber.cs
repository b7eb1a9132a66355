/*
 * Holds a contact's phone number and its kind, and orders numbers by kind, then by contact name.
 * The sort key is the numeric value of PhoneNumberType, so Job numbers come first and Emergency
 * and ManDown come last.
 */
using System;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Forms
{

	public class PhoneNumber : IComparable<PhoneNumber>
	{
		#region Data Items

		public string ContactName { get; set; } // used in the UI when selecting number to call
		public string Number { get; set; }
		public PhoneNumberType NumberType { get; set; }

		public PhoneNumber()
		{
			NumberType = PhoneNumberType.Other;
		}
		#endregion

		#region Comparison

		/// <summary>
		/// Equal kinds fall back to comparing ContactName, so ContactName must be non-null in that
		/// case; for example, two Site numbers are ordered by name.
		/// </summary>
		public int CompareTo(PhoneNumber other)
		{
			int thisSeq = this.NumberSequence;
			int otherSeq = other.NumberSequence;

			if (thisSeq.CompareTo(otherSeq) == 0)
			{
				return this.ContactName.CompareTo(other.ContactName);
			}
			return this.NumberSequence.CompareTo(other.NumberSequence);
		}

		#endregion

		#region UI

		// put in here because it doesn't really suit a business object

		#region Data Items

		public int NumberSequence
		{
			get { return (int)this.NumberType; }			
		}

		public bool IsEmergencyOnly
		{
			get
			{
				if (NumberType == PhoneNumber.PhoneNumberType.Emergency)
				{
					return true;
				}
				if (NumberType == PhoneNumber.PhoneNumberType.ManDown)
				{
					return true;
				}				
				return false;
			}
		}

		#endregion

		#region Construction

		/// <summary>
		/// Reads the column names listed in PhoneNumberMetaData. A missing name or number becomes
		/// an empty string, while NumberType is cast directly.
		/// </summary>
		public PhoneNumber(Renvaren.Controls.AdvancedList.Row dataRow)
		{
			ContactName = (dataRow["Name"] as string) ?? string.Empty;
			Number = (dataRow["Number"] as string) ?? string.Empty;
			NumberType = (PhoneNumber.PhoneNumberType)dataRow["NumberType"];
		}

		#endregion

		#region MetaData

		public static class PhoneNumberMetaData
		{
			public const string ContactName = "Name";
			public const string Number = "Number";
			public const string NumberType = "NumberType";
		}

		#endregion

		#endregion

		#region Number Types

		/// <summary>
		/// IsEmergencyOnly treats exactly two kinds, Emergency and ManDown, as emergency numbers.
		/// </summary>
		public enum PhoneNumberType
		{
			Job = 0,
			Other = 1,
			Site = 2,
			Emergency = 99,
			ManDown = 100,
		}

		#endregion
	}
}
