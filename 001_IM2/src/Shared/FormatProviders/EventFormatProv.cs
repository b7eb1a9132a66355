using System;
using System.Collections.Generic;
using BraneRio;
using Evvinia;

namespace Evvinia.CEApp.FormatProviders
{
    public class EventFormatProvider : IFormatProvider, ICustomFormatter
    {
        #region Format Support

        /// <summary>
        /// Cracked open the two parts of the mini-format for a particular field, which allows us to specify the general format of a big string by using
        /// a small little format within the lcoalised string.  E.g. ...
        /// 
        /// "main,yyyy-MM-dd hh:mm:ss"
        /// </summary>
        /// <remarks>
        /// There are two sorts of format that we need to support.  The first is where we context switch to a DAL-specific formatter, and the second is where
        /// we specialise a simpler formatting region from the field.  We do so because "yyyy-MM-dd hh:mm:ss" means different exactly to "hh:mm:ss dd/MM"
        /// 
        /// Where you are switching DAL-specific formatter, you supply the whole format string for that table.  The most common example of this is a date/time but
        /// it could be anything. You can specify default formats, by helpfully adding the formatter to the DefaultFormats lookup table
        /// 
        /// However where you are specialising the field, you can simply supply a partial set of format instructions, and the field will supply the rest from
        /// it's own context sensitive knowledge.  For example, the GPS for an event is given in Degrees/Minutes/Seconds.  If you want that changed to decimal,
        /// you need only supply "[0:slatdec], [0:slngdec]" and it will format them to decimal as two figures after the decimal point.
        /// </remarks>
        protected class CrackedFormat
        {
            public string Field;
            public string SimpleFormat;
            public string ComplexFormat { get { return SimpleFormat.Replace('[', '{').Replace(']', '}'); } }

        }

        protected CrackedFormat CrackFormat(string OriginalFormat)
        {
            int position = OriginalFormat.IndexOf(',');
            if (position != -1)
            {
                var result = new CrackedFormat()
                {
                    Field = OriginalFormat.Substring(0, position).ToLower(),
                    SimpleFormat = OriginalFormat.Substring(position + 1)
                };

                return result;
            }
            else
            {
                string field = OriginalFormat.ToLower();
                if (DefaultFormats.ContainsKey(field))
                {
                    return new CrackedFormat()
                    {
                        Field = field,
                        SimpleFormat = DefaultFormats[field]
                    };
                }

                return new CrackedFormat()
                {
                    Field = field,
                };
            }
        }
        #endregion
        #region Sub-Entity Format Support
        /// <summary>
        /// This table specifies what default formats will be used when you don't supply "f,ages" - it supplies the default for the two dates 
        /// and the GPS.  For the GPS format, see GPS format provides "FormatText" member.
        /// </summary>
        static Dictionary<string, string> DefaultFormats =
            new Dictionary<string, string>()
        {
            {"gps", "[0:slatdec], [0:slngdec]"},
            {"rgps", "[0:slatdec], [0:slngdec]"},
            {"main", "dd/MM"},
            {"rel", "dd/MM"}
        };

        /// <summary>
        /// DMS to Decimal format provider - we have reused it here because it has worked for virtually all other usages that we have needed
        /// it for.  This is an example of reuse of a subformatter within an overall formatter - the intelligence of GPS within an event.
        /// </summary>
        static IFormatProvider GPSProvider = FactoryX.Create<IFormatProvider>("GPS");
        
        #endregion

        #region Implementation of IFormatProvider

        public object GetFormat(Type formatType)
        {
            return this;
        }

        protected TOutput GetDALValue<TDal, TOutput>(Predicate<TDal> LPK, Converter<TDal, TOutput> C, TOutput DefaultValue)
            where TDal : new()
        {
            // We have two types of DAL entity while formatting Events - those that we are related by the LPK, and those that we don't know about for the event because the
            // data is missing or unknown (provided by RE).
            TDal data = (default(TDal) != null) ? default(TDal) : new TDal();
            if (LPK(data))
                return C(data);
            return DefaultValue;
        }

        /// <summary>
        /// For cross-entity values, we need SimpleFormat to define the outer format, and the inner format (for the entity) will be provided by the inner provider.  For example,
        /// you can define a GPS format text for SimpleFormat by writing "[0:slatdec], [0:slngdec]" - rather than the previous notation for GPS Format ("sf").
        /// </summary>
        public virtual string Format(string format, object arg, IFormatProvider formatProvider)
        {
            CEvents evt = (CEvents)arg;
            CrackedFormat formatData = CrackFormat(format);

            switch (formatData.Field)
            {
                case "uid":
                    return evt.PrimaryUserID;
                case "ijs":
                    return evt.InternalJobSetID;
                case "ij":
                    return evt.InternalJobID;
                case "it":
                    return evt.InternalTaskID;
                case "ii":
                    return evt.InternalItemID;
                case "a1":
                    return evt.Additional1;
                case "a2":
                    return evt.Additional2;
                case "et":
                    return evt.EventText;

                case "main":
                    if (evt.MainTime == null)
                        return "";
                    return ((DateTime)evt.MainTime).ToString(formatData.SimpleFormat);
                case "rel":
                    if (evt.RelatedTime == null)
                        return "";
                    return ((DateTime)evt.RelatedTime).ToString(formatData.SimpleFormat);

                case "gps":
                    return GetDALValue<CGps, string>(
                        gps => (evt.EventGPS != null && gps.LoadByPrimaryKey((Guid)evt.EventGPS)),
                        gps => string.Format(GPSProvider, formatData.ComplexFormat, gps), "");
                case "rgps":
                    return GetDALValue<CGps, string>(
                        gps => (evt.RelatedGPS != null && gps.LoadByPrimaryKey((Guid)evt.RelatedGPS)),
                        gps => string.Format(GPSProvider, formatData.ComplexFormat, gps), "");

                case "un":
                    return GetDALValue<MUser, string>(
                        user => (!string.IsNullOrEmpty(evt.PrimaryUserID) && user.LoadByPrimaryKey(evt.Additional1, evt.PrimaryUserID)),
                        user => user.UserName, evt.PrimaryUserID);
                default:
                    return "";
            }
        }
        #endregion
    }
}
