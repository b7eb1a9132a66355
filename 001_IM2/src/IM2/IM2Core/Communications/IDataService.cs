using System;
using System.Xml.Serialization;


namespace Evvinia.CEApp.Communications
{
    #region IDataService Interface

    /// <summary>
    /// Interface used by client to access remote JobService.
    /// </summary>
    public interface IDataService
    {
        D[] Record(string s, D[] d);
        string GetInternalJobSetID(string operatingSiteId, string userId, string customerJobSetId, DateTime? preferredDate, JobSetDateMatchType dateMatchType);

        SetJobInProgressResult SetJobInProgress(string internalJobId, DateTime lastSyncAnchorTime, Guid syncClientId, string clientSerialNo);
        bool ClearJobInProgress(string internalJobId, string clientSerialNo);

        void CreateCapturedJobSetRecord(string internalJobSetId, Guid capturedJobSetId, string primaryUserId, string status, string serialNo);
        bool SetJobAccept(string internalJobId, string jobAcceptAnswer, string jobAcceptReason, DateTime jobAcceptTime, Guid jobAcceptGPS, DateTime lastSyncAnchorTime);
        void SetJobReceived(string internalJobId, string uJobUpdatedFlag, DateTime jobReceivedTime);
        void AddEvent(EventData eventData, GpsData gpsData, int timeoutMs);
        IAsyncResult BeginCreateProductList(string operatingSiteID, string listType, string listTitle, 
            string brandCode, string divisionCode, string departmentCode, string shared, string userID, DateTime? cutOff, string stockAvailable, AsyncCallback callback, Object asyncState);
        string EndCreateProductList(IAsyncResult asyncResult);
        string GetMSDConfig(string hhtType, string softwareVersion);
        UpdateMode CheckForPendingUpdateModeChange(string serialNo, UpdateMode currentMode);
        bool IsInitialised { get; }
        bool IsAvailable { get; } 

        void AddUrgentData(ICommunicable item);
    }

    #endregion

    #region Enumerated types
    /// <summary>
    /// Indicator of how to match the job set expiry date
    /// </summary>
    [XmlTypeAttribute(Namespace = "http://evvinia.co.uk/")]
    public enum JobSetDateMatchType
    {
        None = 0,
        DateWithinJobSetDuration = 1,
        EarliestAfterDate = 2,
        ClosestToDate = 3,
        NotSet = None,
        OnDate = ClosestToDate,
        WithinCurrentDuration = DateWithinJobSetDuration,
        WithinSpecifiedDuration = DateWithinJobSetDuration
    };

    public enum SetJobInProgressResult
    {
        Continue = 0,
        InProgressOnOtherDevice = 1,
        NeedsSync = 2,
        Success = Continue,
        Fail = NeedsSync
    }

    /// <summary>
    /// Indicator of whether the device should have its software maintained automatically or manually via 
    /// operator prompt.  When in manual mode, and there is software available, this also identifies how
    /// the given device can be directed to perform the upgrade.
    /// </summary>
    [XmlTypeAttribute(Namespace = "http://evvinia.co.uk/")]
    public enum UpdateMode
    {
        Automatic = 0,
        Manual = 1
    }
    #endregion

}
