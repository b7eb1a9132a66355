/*
 * A device app configuration record on top of esSDeviceAppConfig that turns the MinAppVer text
 * column into a cached System.Version. Query, GetDynamicQuery and Load share one cached query
 * field wired by InitQuery.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public class SDeviceAppConfig : esSDeviceAppConfig
	{
        private Version minVersion = null;
        public Version MinVersion
        {
            get
            {
                // Computed on first read and cached, so changing MinAppVer afterwards does not
                // change the result.
                if (minVersion == null)
                {
                    // Null, empty or all-whitespace text yields 0.0, which every version compares
                    // at or above.
                    if (String.IsNullOrEmpty(MinAppVer) || String.IsNullOrEmpty(MinAppVer.Trim()))
                    {
                        minVersion = new Version(0, 0);
                    }
                    else
                    {
                        // Preset to 32767.32767 for text that Version cannot parse. Examples are
                        // "1" (one component, ArgumentException), "1.x" (FormatException) and a
                        // component beyond Int32 (OverflowException). In those cases the getter
                        // returns a minimum above ordinary versions instead of throwing.
                        minVersion = new Version(Int16.MaxValue, Int16.MaxValue);
                        try
                        {
                            // Text with two to four dot-separated parts, such as 2.5.1, replaces
                            // the preset.
                            minVersion = new Version(MinAppVer);
                        }
                        catch(ArgumentException) { }
                        catch(FormatException) { }
                        catch(OverflowException) { }
                    }
                }
                return minVersion;
            }
        }

		/// <summary>
		/// Returns the list of esPropertyDescriptors for all hierarchical properties
		/// </summary>
		/// <returns>esPropertyDescriptor List containing all hierarchical esPropertyDescriptors (empty if none at all)</returns>
		protected override System.Collections.Generic.List<esPropertyDescriptor>GetHierarchicalProperties()
		{
			System.Collections.Generic.List<esPropertyDescriptor> descriptors = new System.Collections.Generic.List<esPropertyDescriptor>();
				return descriptors;
		}

		protected override void ApplyPreSaveKeys()
		{
		}

		protected override void ApplyPostSaveKeys()
		{
		}

		protected override void ApplyPostOneSaveKeys()
		{
		}

		#region Standard Constructors

		public SDeviceAppConfig()
		{
		}

		public SDeviceAppConfig(DataRow row) : base(row)
		{
		}
		#endregion

		#region Required Methods

		protected override IMetadata Meta
		{
			get { return SDeviceAppConfigMetadata.Meta(); }
		}

		#endregion

		#region Query Logic

		protected override esSDeviceAppConfigQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new SDeviceAppConfigQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}

		public SDeviceAppConfigQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new SDeviceAppConfigQuery();
					this.InitQuery(this.query);
				}
				return this.query;
			}
		}

		public void QueryReset()
		{
			this.query = null;
		}

		public bool Load(SDeviceAppConfigQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}


		private SDeviceAppConfigQuery query = null;
		#endregion
	}
}
