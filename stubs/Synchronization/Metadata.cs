// Stand-in for the metadata and value types of Microsoft.Synchronization.Data (Sync Services for ADO.NET): tables, groups,
// anchors, sessions, parameters, contexts, statistics. The types that travel in the SOAP messages of the sync service
// (SyncGroupMetadata, SyncTableMetadata, SyncAnchor, SyncSession, SyncParameter, SyncContext, SyncGroupProgress,
// SyncTableProgress, SyncSchema, SyncServerInfo) are plain XmlSerializer types.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Xml.Serialization;

namespace Microsoft.Synchronization.Data
{
	public enum SyncDirection
	{
		DownloadOnly,
		UploadOnly,
		Bidirectional,
		Snapshot
	}

	/// <summary>
	/// The library's enum has further options, such as ones that drop or truncate an existing
	/// table; this stub offers only these two.
	/// </summary>
	public enum TableCreationOption
	{
		CreateNewTableOrFail,
		UseExistingTableOrFail
	}

	public enum SyncStage
	{
		ReadingSchema,
		CreatingSchema,
		CreatingInserts,
		CreatingUpdates,
		UploadingInserts,
		UploadingUpdates,
		UploadingDeletes,
		DownloadingChanges
	}

	public class SyncGroup
	{
		public SyncGroup()
		{
		}

		public SyncGroup(string groupName)
		{
			GroupName = groupName;
		}

		public string GroupName { get; set; }
	}

	public class SyncTable
	{
		public SyncTable()
		{
			SyncDirection = SyncDirection.DownloadOnly;
			CreationOption = TableCreationOption.CreateNewTableOrFail;
		}

		public SyncTable(string tableName) : this()
		{
			TableName = tableName;
		}

		public string TableName { get; set; }
		public SyncDirection SyncDirection { get; set; }
		public TableCreationOption CreationOption { get; set; }
		public SyncGroup SyncGroup { get; set; }

		public override string ToString()
		{
			return TableName;
		}
	}

	public class SyncTableCollection : Collection<SyncTable>
	{
	}

	public class SyncParameter
	{
		public SyncParameter()
		{
		}

		public SyncParameter(string name, object value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; set; }
		public object Value { get; set; }
	}

	public class SyncParameterCollection : Collection<SyncParameter>
	{
		public bool Contains(string name)
		{
			return IndexOf(name) >= 0;
		}

		public void Add(string name, object value)
		{
			if (Contains(name))
				throw new ArgumentException("Parameter already exists: " + name, "name");
			Add(new SyncParameter(name, value));
		}

		public SyncParameter this[string name]
		{
			get
			{
				int index = IndexOf(name);
				if (index < 0)
					throw new KeyNotFoundException("No parameter " + name);
				return this[index];
			}
		}

		int IndexOf(string name)
		{
			for (int i = 0; i < Count; i++)
				if (string.Equals(this[i].Name, name, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}
	}

	public class SyncConfiguration
	{
		readonly SyncTableCollection syncTables = new SyncTableCollection();
		readonly SyncParameterCollection syncParameters = new SyncParameterCollection();

		public SyncTableCollection SyncTables
		{
			get { return syncTables; }
		}

		public SyncParameterCollection SyncParameters
		{
			get { return syncParameters; }
		}
	}

	public class SyncAnchor
	{
		public SyncAnchor()
		{
		}

		public SyncAnchor(byte[] anchor)
		{
			Anchor = anchor;
		}

		[XmlElement(DataType = "base64Binary")]
		public byte[] Anchor { get; set; }

		public bool IsNull()
		{
			return Anchor == null;
		}
	}

	public class SyncSession
	{
		readonly SyncParameterCollection syncParameters = new SyncParameterCollection();

		public Guid ClientId { get; set; }

		public SyncParameterCollection SyncParameters
		{
			get { return syncParameters; }
		}
	}

	public class SyncTableMetadata
	{
		public SyncTableMetadata()
		{
		}

		public SyncTableMetadata(string tableName)
		{
			TableName = tableName;
		}

		public string TableName { get; set; }
		public SyncDirection SyncDirection { get; set; }
		public SyncAnchor LastSentAnchor { get; set; }
		public SyncAnchor LastReceivedAnchor { get; set; }
	}

	public class SyncGroupMetadata
	{
		readonly Collection<SyncTableMetadata> tablesMetadata = new Collection<SyncTableMetadata>();

		public string GroupName { get; set; }

		public Collection<SyncTableMetadata> TablesMetadata
		{
			get { return tablesMetadata; }
		}

		public SyncAnchor NewAnchor { get; set; }
	}

	public class SyncTableProgress
	{
		public SyncTableProgress()
		{
		}

		public SyncTableProgress(string tableName)
		{
			TableName = tableName;
		}

		public string TableName { get; set; }
		public int Inserts { get; set; }
		public int Updates { get; set; }
		public int Deletes { get; set; }
		public int ChangesApplied { get; set; }
		public int ChangesFailed { get; set; }

		[XmlIgnore]
		public int RowIndex { get; set; }

		[XmlIgnore]
		public DataTable DataTable { get; set; }
	}

	public class SyncGroupProgress
	{
		readonly Collection<SyncTableProgress> tablesProgress = new Collection<SyncTableProgress>();

		public SyncGroupProgress()
		{
		}

		/// <summary>Progress of every table of the group, counting the changes the data set holds for it.</summary>
		public SyncGroupProgress(SyncGroupMetadata groupMetadata, DataSet dataSet)
		{
			GroupName = groupMetadata.GroupName;
			foreach (SyncTableMetadata tableMetadata in groupMetadata.TablesMetadata)
			{
				SyncTableProgress progress = new SyncTableProgress(tableMetadata.TableName);
				if (dataSet != null && dataSet.Tables.Contains(tableMetadata.TableName))
				{
					foreach (DataRow row in dataSet.Tables[tableMetadata.TableName].Rows)
					{
						switch (row.RowState)
						{
							case DataRowState.Added: progress.Inserts++; break;
							case DataRowState.Modified: progress.Updates++; break;
							case DataRowState.Deleted: progress.Deletes++; break;
						}
					}
				}
				tablesProgress.Add(progress);
			}
		}

		public string GroupName { get; set; }

		public Collection<SyncTableProgress> TablesProgress
		{
			get { return tablesProgress; }
		}

		public SyncTableProgress FindTableProgress(string tableName)
		{
			foreach (SyncTableProgress progress in tablesProgress)
				if (string.Equals(progress.TableName, tableName, StringComparison.OrdinalIgnoreCase))
					return progress;
			return null;
		}
	}

	public class SyncContext
	{
		public SyncAnchor NewAnchor { get; set; }
		public SyncGroupProgress GroupProgress { get; set; }

		[XmlIgnore]
		public DataSet DataSet { get; set; }
	}

	public class SyncStatistics
	{
		public DateTime SyncStartTime { get; set; }
		public DateTime SyncCompleteTime { get; set; }
		public int TotalChangesUploaded { get; set; }
		public int UploadChangesApplied { get; set; }
		public int UploadChangesFailed { get; set; }
		public int TotalChangesDownloaded { get; set; }
		public int DownloadChangesApplied { get; set; }
		public int DownloadChangesFailed { get; set; }
	}

	/// <summary>What the server tells about itself (GetServerInfo).</summary>
	public class SyncServerInfo
	{
	}

	public class MetadataException : Exception
	{
		public MetadataException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
