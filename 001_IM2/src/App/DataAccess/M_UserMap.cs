/*
 * Gives the M_User table its EntitySpaces query and collection types, both described by
 * MUserMetadata.Meta(). esMUserQuery exposes one typed query item per column, and MUserQuery adds
 * a join alias and a query name. MUserCollection creates one MUserQuery lazily and shares it
 * between Query and GetDynamicQuery. Load swaps in a caller's query, initializes it and loads
 * through it, while QueryReset drops the query so the next access starts fresh.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.Loader;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
	public abstract class esMUserQuery : QueryBase
	{
		protected override IMetadata Meta { get { return MUserMetadata.Meta(); } }

		#region QueryItem
		/// <summary>
		/// Each getter builds a new esQueryItem bound to this query; every item is typed String
		/// except LoggedOnDateTime, which is DateTime.
		/// </summary>
		public esQueryItem OperatingSiteID
        {
            get { return new esQueryItem(this, MUserMetadata.ColumnNames.OperatingSiteID, esSystemType.String); }
		}
		
		public esQueryItem UserID
        {
            get { return new esQueryItem(this, MUserMetadata.ColumnNames.UserID, esSystemType.String); }
		}
		
		public esQueryItem Password
        {
            get { return new esQueryItem(this, MUserMetadata.ColumnNames.Password, esSystemType.String); }
		}
		
		public esQueryItem UserName
        {
            get { return new esQueryItem(this, MUserMetadata.ColumnNames.UserName, esSystemType.String); }
		}
		
		public esQueryItem FullManifest
        {
            get { return new esQueryItem(this, MUserMetadata.ColumnNames.FullManifest, esSystemType.String); }
		}
		
		public esQueryItem AssignedHHTID
        {
            get { return new esQueryItem(this, MUserMetadata.ColumnNames.AssignedHHTID, esSystemType.String); }
		}
		
		public esQueryItem UserAttributes
        {
            get { return new esQueryItem(this, MUserMetadata.ColumnNames.UserAttributes, esSystemType.String); }
		}
		
		public esQueryItem LoggedOn
        {
            get { return new esQueryItem(this, MUserMetadata.ColumnNames.LoggedOn, esSystemType.String); }
		}
		
		public esQueryItem LoggedOnUniqueName
        {
            get { return new esQueryItem(this, MUserMetadata.ColumnNames.LoggedOnUniqueName, esSystemType.String); }
		}
		
		public esQueryItem LoggedOnDateTime
        {
            get { return new esQueryItem(this, MUserMetadata.ColumnNames.LoggedOnDateTime, esSystemType.DateTime); }
		}
		#endregion
		
	}


	public class MUserCollection : esMUserCollection, IEnumerable<MUser>
	{
        public MUserCollection()
		{
		}

		/// <summary>
		/// Copies the entity references into a new list in enumeration order. An empty collection
		/// gives an empty list, and a null collection throws NullReferenceException in the foreach.
		/// </summary>
		public static implicit operator List<MUser>(MUserCollection coll)
		{
			List<MUser> list = new List<MUser>();
			
			foreach (MUser emp in coll)
			{
				list.Add(emp);
			}
			
			return list;
		}
		
        protected override IMetadata Meta 
        { 
            get { return MUserMetadata.Meta(); } 
        }

	    /// <summary>
	    /// Shares the lazily created query with the Query property, so conditions set through Query
	    /// are on the same object this returns.
	    /// </summary>
	    protected override esDynamicQuery GetDynamicQuery()
		{
            if (this.query == null)
            {
                this.query = new MUserQuery();
                this.InitQuery(query);
            }

            return this.query;
		}
		
		protected override esEntity CreateEntityForCollection(DataRow row)
		{
			return new MUser(row);
		}

		protected override esEntity CreateEntity()
		{
			return new MUser();
		}
        
        #region Query Logic
        MUserQuery query;
		
        public MUserQuery Query
        {
            get 
            { 
                if (this.query == null)
                {
                    this.query = new MUserQuery();
                    this.InitQuery(query);
                }
            
                return this.query; 
            }
        }
        
        public void QueryReset()
        {
            this.query = null;
        }

        /// <summary>
        /// Replaces any current query with the caller's. After InitQuery, this.Query returns that
        /// same object because the field is no longer null.
        /// </summary>
        public bool Load(MUserQuery query)
        {
            this.query = query; 
    
            this.InitQuery(this.query);
            return this.Query.Load();
        }
        #endregion		
        
		#region IEnumerable<MUser> Members

		IEnumerator<MUser> IEnumerable<MUser>.GetEnumerator()
		{
		    // The cast makes foreach use the non-generic IEnumerable enumerator rather than this
		    // generic method.
		    foreach (MUser obj in (System.Collections.IEnumerable)this)
			{
                yield return obj as MUser;
			}
		}

		#endregion

        public MUser AddNew()
        {
            MUser entity = this.AddNewEntity() as MUser;                 
    
            return entity;
        }

		/// <summary>
		/// Key values go in the primary key's column order, OperatingSiteID then UserID; the as
		/// cast turns a null or non-MUser result into null.
		/// </summary>
		public MUser FindByPrimaryKey(string operatingSiteID, string userID)
		{
			return base.FindByPrimaryKey(new object[] { operatingSiteID, userID }) as MUser;
		}
	}

	public class MUserQuery : esMUserQuery
	{
		public MUserQuery()
		{
		}

		public MUserQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		protected override string GetQueryName()
		{
			return "MUserQuery";
		}
	}
}
