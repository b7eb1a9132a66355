// Stand-in for the enums of System.Data.SqlServerCe (SQL Server Compact 3.5 SP2) that the program uses: result set
// options, seek options, commit mode, and the change-tracking options, key type and purge type.
namespace System.Data.SqlServerCe
{
	[Flags]
	public enum ResultSetOptions
	{
		None = 0,
		Updatable = 1,
		Scrollable = 2,
	}

	public enum DbSeekOptions
	{
		FirstEqual = 0,
	}

	public enum CommitMode
	{
		Immediate = 1,
	}

	[Flags]
	public enum TrackingOptions
	{
		None = 0,
		Insert = 1,
		Update = 2,
	}

	public enum TrackingKeyType
	{
		PrimaryKey = 1,
	}

	public enum PurgeType
	{
		CsnBased = 1,
	}
}
