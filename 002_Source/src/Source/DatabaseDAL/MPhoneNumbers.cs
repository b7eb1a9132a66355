using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace BraneRio
{
    public class MPhoneNumbers: esMPhoneNumbers
    {
			/// <summary>
			/// The attributes of a <see cref="PhoneNumber"/>.
			/// </summary>
			public enum PhoneNumberAttribute
			{
				ManDown,
			}

			AttributeHandler<MPhoneNumbers.PhoneNumberAttribute> attributeHandler;
			AttributeHandler<MPhoneNumbers.PhoneNumberAttribute> Attributes
			{	
				get
				{
					attributeHandler = attributeHandler ?? new AttributeHandler<PhoneNumberAttribute>(this.PhoneNumberAttributes);
					return attributeHandler;
				}
			}

			/// <summary>
			/// Gets whether a ManDown Alert should be sent to this number if Man Down detection
			/// is enabled.
			/// </summary>
			public bool ManDown
			{
				get { return Attributes.BoolValue(PhoneNumberAttribute.ManDown, false); }
			}

			#region es Methods
			protected override List<esPropertyDescriptor> GetHierarchicalProperties()
			{
				List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();				
				return props;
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

			
			#endregion

			#region Constructors

			/// <summary>
			/// Initializes a new instance of the MPhoneNumbers class.
			/// </summary>
			public MPhoneNumbers() : base()
			{
			}
			
			/// <summary>
			/// Initializes a new instance of the MPhoneNumbers class.
			/// </summary>
			/// <param name="row">A DataRow object</param>
			public MPhoneNumbers(System.Data.DataRow row) : base(row)
			{
			}
			
			#endregion
			
			#region Metadata Methods
			protected override IMetadata Meta
			{
				get
				{
					return MPhoneNumbersMetadata.Meta();
				}
			}
			#endregion

			#region Query Members

			protected override esMPhoneNumbersQuery GetDynamicQuery()
			{
				if(this.query == null)
				{
					this.query = new MPhoneNumbersQuery();
					this.InitQuery(this.query);
				}
				
				return this.query;				
			}
			
			/// <summary>
			/// Gets the <see cref="MPhoneNumbersQuery"/> used to retrieve this MPhoneNumbers object (query).
			/// If this object was not loaded from a query, a new query object is 
			/// created and returned, but is not executed.
			/// </summary>
			/// <seealso cref="MPhoneNumbersQuery"/>
			public MPhoneNumbersQuery Query
			{
				get
				{
					if(this.query == null)
					{
						this.query = new MPhoneNumbersQuery();
						this.InitQuery(this.query);
					}
					
					return this.query;				
				}
			}
			
			/// <summary>
			/// Resets query to null
			/// </summary>
			public void QueryReset()
			{
				this.query = null;
			}
			
			/// <summary>
			/// Loads this MPhoneNumbers object based on the specified query.
			/// </summary> 
			/// <param name="query">The <see cref="MPhoneNumbersQuery"/> instance.</param>
			/// <returns><b>true</b> when successful, otherwise <b>false</b>.</returns>
			public bool Load(MPhoneNumbersQuery query)
			{
				this.query = query;
				this.InitQuery(this.query);
				
				return this.Query.Load();
			}
			
			#endregion

			private MPhoneNumbersQuery query;
    }
}
