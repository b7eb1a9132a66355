/*
 * Date entries for a bindable list, each holding a date and a display text formatted from a
 * pattern looked up in the DateItemList translator.
 */
using System;

namespace Evvinia.CEApp
{
    public abstract class DateItemBase
    {
		protected static readonly ITranslator Translator;

        static DateItemBase()
        {
			Translator = TranslatorFactory.ForName("DateItemList");
        }

        private string _Display;
		public string Display
        {
			get { return _Display; }
			protected set { this._Display = value; }
		}

        private DateTime _Value;
		public DateTime Value
        {
			get { return this._Value;}
			protected set { this._Value = value;}
		}
    }

    public class NamedDateItem : DateItemBase, IDateItem
    {
		public NamedDateItem(DateTime Date, string DayName)
        {
			// DayName serves as both the translation key and the fallback pattern, so an
			// untranslated name without a {0} placeholder is shown as written.
			var format = DateItemBase.Translator.Translate(DayName, DayName);

			this.Value = Date;
			this.Display = string.Format(format, this.Value);
        }
    }

	public class StandardDateItem : DateItemBase, IDateItem
    {
		public StandardDateItem(DateTime Date)
        {
			// The fallback pattern shows the abbreviated weekday and the two-digit day of the
			// month.
			var standardFormat = Translator.Translate("StandardDateFormat", "{0:ddd dd}");

			this.Value = Date;
			this.Display = string.Format(standardFormat, this.Value);
		}
    }

    public class DateItemBoundList : System.ComponentModel.BindingList<IDateItem>
    {
		private IDateItem _InitialSelection;

		public IDateItem InitialSelection
		{
			get { return this._InitialSelection; }
			set { this._InitialSelection = value; }
		}

		public bool IncludesDate(DateTime d)
        {
			foreach (IDateItem day in this)
            {
				// Compares only the date parts, so times of day are ignored.
				if (day.Value.Date == d.Date)
					return true;
			}
			return false;
		}
    }
}
