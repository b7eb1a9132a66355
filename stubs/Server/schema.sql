-- IM2 server stand-in: schema of the server database. Every table of the 13 sync profiles, with the SQL Server CE
-- column types the server hands to the device (GetSchema), then the tables only the server keeps (Server_*).
-- Columns and types follow the BraneRio generated metadata of each table; the server adds its version bookkeeping at
-- start (ServerDatabase.AddBookkeeping).

CREATE TABLE "C_Events" (
  "ID" uniqueidentifier NOT NULL,
  "SerialNo" nvarchar(50) NOT NULL,
  "EventType" nvarchar(50) NOT NULL,
  "EventTime" datetime NOT NULL,
  "EventGPS" uniqueidentifier,
  "EventPointType" nchar(1) NOT NULL,
  "RelatedStartEvent" uniqueidentifier,
  "PrimaryUserID" nvarchar(101),
  "InternalJobSetID" nvarchar(50),
  "InternalJobID" nvarchar(50),
  "InternalTaskID" nvarchar(50),
  "InternalItemID" nvarchar(50),
  "EventText" nvarchar(200),
  "Additional1" nvarchar(50),
  "Additional2" nvarchar(50),
  "RecordedAt" datetime,
  "QuestionnaireID" uniqueidentifier,
  "OperatingSiteID" nvarchar(50),
  "Context" ntext,
  "Attributes" ntext,
  PRIMARY KEY ("ID")
);

CREATE TABLE "C_GPS" (
  "Id" uniqueidentifier NOT NULL,
  "SerialNo" nvarchar(50) NOT NULL,
  "DeviceTime" datetime NOT NULL,
  "Latitude" numeric(13,10),
  "Longitude" numeric(13,10),
  "Speed" numeric(4,1),
  "GPSTime" datetime,
  "Heading" float,
  "AboveSeaLevel" float,
  "Pdop" float,
  "Vdop" float,
  "Hdop" float,
  "OperatingSiteID" nvarchar(50),
  "UserID" nvarchar(50),
  "VehicleID" nvarchar(50),
  "FixType" nchar(1),
  "FixQuality" nchar(1),
  "InternalJobSetID" nvarchar(50),
  "GPSInstallType" nchar(1),
  PRIMARY KEY ("Id")
);

CREATE TABLE "C_HHT" (
  "SerialNo" nvarchar(50) NOT NULL,
  "CustomerHHTID" nvarchar(50),
  "HHTType" nvarchar(50) NOT NULL,
  "Imei" nvarchar(50),
  "PhoneNumber" nvarchar(50),
  "LoggedOnUserID" nvarchar(50),
  "LastUserChange" datetime,
  "LastOperatingSite" nvarchar(50),
  "AppVersion" nvarchar(50),
  "FirmwareVersion" nvarchar(50),
  "PackageVersion" nvarchar(50),
  "SystemImageVersion" nvarchar(50),
  "MacAddress" nvarchar(50),
  "BluetoothDeviceAddress" nvarchar(50),
  "DeviceAttributes" ntext,
  PRIMARY KEY ("SerialNo")
);

CREATE TABLE "C_Image" (
  "Id" uniqueidentifier NOT NULL,
  "CreateDate" datetime NOT NULL,
  "ImageGroupID" uniqueidentifier,
  "Format" nvarchar(3),
  "Image" image,
  "TextTag" nvarchar(50),
  "SiteID" nvarchar(50),
  "ImageGPS" uniqueidentifier,
  "ImageAttributes" ntext,
  PRIMARY KEY ("Id")
);

CREATE TABLE "C_ImageGroup" (
  "ID" uniqueidentifier NOT NULL,
  "CreateDate" datetime NOT NULL,
  "Type" nchar(1),
  "SyncNow" nchar(1),
  "GroupAttributes" ntext,
  PRIMARY KEY ("ID")
);

CREATE TABLE "C_ImageGroupNonUrgent" (
  "ID" uniqueidentifier NOT NULL,
  "CreateDate" datetime NOT NULL,
  "Type" nchar(1),
  "SyncNow" nchar(1),
  "GroupAttributes" ntext,
  PRIMARY KEY ("ID")
);

CREATE TABLE "C_ImageNonUrgent" (
  "Id" uniqueidentifier NOT NULL,
  "CreateDate" datetime NOT NULL,
  "ImageGroupID" uniqueidentifier,
  "Format" nvarchar(3),
  "Image" image,
  "TextTag" nvarchar(50),
  "SiteID" nvarchar(50),
  "ImageGPS" uniqueidentifier,
  "ImageAttributes" ntext,
  PRIMARY KEY ("Id")
);

CREATE TABLE "C_IndividualItem" (
  "Id" uniqueidentifier NOT NULL,
  "InternalJobSetID" nvarchar(50) NOT NULL,
  "ActualItemID" nvarchar(50),
  "SecondaryItemID" nvarchar(50),
  "IndividualItemAttributes" ntext,
  "ItemStatusQuantityID" uniqueidentifier NOT NULL,
  "SignatureImageGroupID" uniqueidentifier,
  "PhotoImageGroupID" uniqueidentifier,
  "RecordedAt" datetime,
  "QuestionnaireID" uniqueidentifier,
  PRIMARY KEY ("Id")
);

CREATE TABLE "C_InventoryData" (
  "ID" uniqueidentifier NOT NULL,
  "CTaskDataID" uniqueidentifier,
  "InternalJobSetID" nvarchar(50) NOT NULL,
  "RecordCreateTime" datetime,
  "PrimaryUser" nvarchar(50),
  "InventoryGPS" uniqueidentifier,
  "InventoryTime" datetime,
  "SignatureImageGroupID" uniqueidentifier,
  "PhotoImageGroupID" uniqueidentifier,
  "QuestionnaireID" uniqueidentifier,
  "EventID" uniqueidentifier NOT NULL,
  PRIMARY KEY ("ID")
);

CREATE TABLE "C_InventoryItemData" (
  "ID" uniqueidentifier NOT NULL,
  "CInventoryDataID" uniqueidentifier NOT NULL,
  "InternalItemID" nvarchar(50),
  "InternalJobSetID" nvarchar(50) NOT NULL,
  "RecordCreateTime" datetime,
  "DataEntryMechanism" nvarchar(1),
  "ItemAttributes" ntext,
  "ItemID" nvarchar(50) NOT NULL,
  "ItemIDMatchMode" nvarchar(1),
  "DisplayedItemID" nvarchar(50),
  "ExpectedQuantity" numeric(12,3),
  "ItemType" nvarchar(50),
  PRIMARY KEY ("ID")
);

CREATE TABLE "C_InventoryItemStatusQuantity" (
  "ID" uniqueidentifier NOT NULL,
  "CInventoryItemDataID" uniqueidentifier NOT NULL,
  "InternalJobSetID" nvarchar(50),
  "ItemStatus" nvarchar(32),
  "StatusQuantity" int,
  "ItemStatusQuantityAttributes" ntext,
  "SignatureImageGroupID" uniqueidentifier,
  "PhotoImageGroupID" uniqueidentifier,
  "QuestionnaireID" uniqueidentifier,
  "EnteredLineID" int,
  "RecordedAt" datetime,
  PRIMARY KEY ("ID")
);

CREATE TABLE "C_ItemData" (
  "ID" uniqueidentifier NOT NULL,
  "InternalItemID" nvarchar(50) NOT NULL,
  "InternalJobSetID" nvarchar(50) NOT NULL,
  "TaskCapturedID" uniqueidentifier,
  "RecordCreateTime" datetime,
  "DataEntryMechanism" nvarchar(1),
  "ItemAttributes" ntext,
  PRIMARY KEY ("ID")
);

CREATE TABLE "C_ItemStatusQuantity" (
  "ID" uniqueidentifier NOT NULL,
  "InternalJobSetID" nvarchar(50) NOT NULL,
  "CapturedItemID" uniqueidentifier NOT NULL,
  "ItemStatus" nvarchar(32),
  "StatusQuantity" int,
  "ItemStatusQuantityAttributes" ntext,
  "SignatureImageGroupID" uniqueidentifier,
  "PhotoImageGroupID" uniqueidentifier,
  "EnteredLineID" int,
  "RecordedAt" datetime,
  "QuestionnaireID" uniqueidentifier,
  PRIMARY KEY ("ID")
);

CREATE TABLE "C_JobData" (
  "ID" uniqueidentifier NOT NULL,
  "InternalJobID" nvarchar(50) NOT NULL,
  "InternalJobSetID" nvarchar(50) NOT NULL,
  "RecordCreateTime" datetime,
  "PrimaryUser" nvarchar(50),
  "OtherUsers" ntext,
  "JobCapturedData" ntext,
  "JobDriverETA" datetime,
  "JobDriverETATime" datetime,
  "JobDriverETAReason" nvarchar(32),
  "JobDriverETAGPS" uniqueidentifier,
  "JobViewTime" datetime,
  "JobViewGPS" uniqueidentifier,
  "JobArrivalTime" datetime,
  "JobArrivalGPS" uniqueidentifier,
  "JobAccessTime" datetime,
  "JobAccessGPS" uniqueidentifier,
  "JobStatus" nvarchar(32),
  "JobStatusTime" datetime,
  "JobStatusGPS" uniqueidentifier,
  "SignatureImageGroupID" uniqueidentifier,
  "PhotoImageGroupID" uniqueidentifier,
  "Context" ntext,
  "QuestionnaireID" uniqueidentifier,
  PRIMARY KEY ("ID")
);

CREATE TABLE "C_JobSetData" (
  "ID" uniqueidentifier NOT NULL,
  "InternalJobSetID" nvarchar(50) NOT NULL,
  "SerialNo" nvarchar(50) NOT NULL,
  "PrimaryUser" nvarchar(50),
  "UserAssignmentDate" datetime NOT NULL,
  "OtherUsers" ntext,
  "VehicleID" nvarchar(50),
  "TrailerID" nvarchar(50),
  "Status" nvarchar(32),
  PRIMARY KEY ("ID")
);

CREATE TABLE "C_MessageAcknowledgement" (
  "AcknowledgementID" uniqueidentifier NOT NULL,
  "MessageID" nvarchar(50),
  "UserID" nvarchar(50),
  "AcknowledgementDate" datetime,
  "OperatingSiteID" nvarchar(50),
  PRIMARY KEY ("AcknowledgementID")
);

CREATE TABLE "C_Questionnaire" (
  "ID" uniqueidentifier NOT NULL,
  "QuestionnaireID" nvarchar(50) NOT NULL,
  "QuestionnaireVersion" nvarchar(50) NOT NULL,
  "CapturedDeviceTime" datetime NOT NULL,
  "CapturedAnswers" ntext NOT NULL,
  "PrimaryUser" nvarchar(50),
  "OperatingSiteID" nvarchar(50),
  "Context" ntext,
  PRIMARY KEY ("ID")
);

CREATE TABLE "C_TaskData" (
  "ID" uniqueidentifier NOT NULL,
  "InternalTaskID" nvarchar(50),
  "InternalJobSetID" nvarchar(50),
  "JobCapturedID" uniqueidentifier,
  "RecordCreateTime" datetime,
  "TaskActualStart" datetime,
  "TaskActualEnd" datetime,
  "TaskStatus" nvarchar(50),
  "TaskAttributes" ntext,
  "SignatureImageGroupID" uniqueidentifier,
  "PhotoImageGroupID" uniqueidentifier,
  "ResultSummary" ntext,
  "TaskStatusTime" datetime,
  "TaskStatusGPS" uniqueidentifier,
  "TaskActualStartGPS" uniqueidentifier,
  "TaskActualEndGPS" uniqueidentifier,
  "QuestionnaireID" uniqueidentifier,
  PRIMARY KEY ("ID")
);

CREATE TABLE "L_ApplicationContext" (
  "System" nvarchar(50) NOT NULL,
  "Context" nvarchar(50) NOT NULL,
  "Value" nvarchar(50) NOT NULL,
  PRIMARY KEY ("System", "Context")
);

CREATE TABLE "L_DataFiles" (
  "FileName" nvarchar(255) NOT NULL,
  "FileType" nvarchar(50),
  "FileVersion" nvarchar(50),
  "LastWriteTime" datetime,
  PRIMARY KEY ("FileName")
);

CREATE TABLE "L_EventContext" (
  "EventType" nvarchar(50) NOT NULL,
  "EventContext" nvarchar(250) NOT NULL,
  "EventStart" uniqueidentifier NOT NULL,
  "EventEnd" uniqueidentifier,
  PRIMARY KEY ("EventType", "EventContext")
);

CREATE TABLE "L_Messages" (
  "MessageID" nvarchar(50) NOT NULL,
  "Sender" nvarchar(50),
  "MessageDate" datetime,
  "MessageTitle" nvarchar(100),
  "MessageText" ntext,
  "InternalJobSetID" nvarchar(50),
  "OperatingSiteID" nvarchar(50),
  "UserID" nvarchar(50),
  "Deleted" nchar(1),
  "MessageRead" bit,
  "ReceiptRequired" nchar(1),
  "CreationDate" datetime,
  PRIMARY KEY ("MessageID")
);

CREATE TABLE "M_ItemData" (
  "InternalItemID" nvarchar(50) NOT NULL,
  "InternalTaskID" nvarchar(50) NOT NULL,
  "InternalJobSetID" nvarchar(50) NOT NULL,
  "ItemID" nvarchar(50) NOT NULL,
  "ItemIDMatchMode" nvarchar(1),
  "PrimaryIdentifierType" nvarchar(50),
  "ItemCreationTime" datetime,
  "UserCreated" nvarchar(1),
  "DisplayedItemID" nvarchar(50),
  "SecondaryItemID" nvarchar(50),
  "ItemType" nvarchar(50),
  "SignatureRequired" nvarchar(1),
  "PhotoRequired" nvarchar(1),
  "ItemAttributes" ntext,
  "ExpectedQuantity" numeric(12,3),
  "ItemLevelDataCapture" ntext,
  "SecondaryIdentifierType" nvarchar(50),
  "Deleted" nvarchar(1) NOT NULL,
  PRIMARY KEY ("InternalItemID")
);

CREATE TABLE "M_JobData" (
  "InternalJobID" nvarchar(50) NOT NULL,
  "InternalJobSetID" nvarchar(50) NOT NULL,
  "DisplayedJobID" nvarchar(50),
  "JobSequence" numeric(10,0),
  "JobType" nvarchar(50) NOT NULL,
  "CompanyID" nvarchar(50),
  "JobActive" nchar(1) NOT NULL,
  "JobWindowStart" datetime,
  "JobWindowEnd" datetime,
  "JobScheduledETA" datetime,
  "JobAcceptRequired" nchar(1),
  "JobCreationTime" datetime NOT NULL,
  "JobLastServerUpdate" datetime,
  "Addressee" nvarchar(50),
  "Organisation" nvarchar(50),
  "FlatNo" nvarchar(50),
  "BuildingNameNo" nvarchar(50),
  "StreetAddress" nvarchar(50),
  "District" nvarchar(50),
  "Town" nvarchar(50),
  "County" nvarchar(50),
  "Region" nvarchar(50),
  "Country" nvarchar(50),
  "Postcode" nvarchar(20),
  "SiteID" nvarchar(50),
  "FilterGroupValue" nvarchar(50),
  "SiteAttributes" ntext,
  "SiteType" nvarchar(50),
  "SiteSignatories" ntext,
  "SignatureRequired" nchar(1),
  "PhotoRequired" nchar(1),
  "Mergeable" nchar(1),
  "JobAttributes" ntext,
  "Account" nvarchar(50),
  "SubAccount" nvarchar(50),
  PRIMARY KEY ("InternalJobID")
);

CREATE TABLE "M_JobSetData" (
  "InternalJobSetID" nvarchar(50) NOT NULL,
  "OperatingSiteID" nvarchar(50) NOT NULL,
  "CustomerJobSetID" nvarchar(50),
  "JobSetDate" datetime,
  "JobSetDuration" int NOT NULL,
  "DisplayedJobSetID" nvarchar(50),
  "ScheduledUser" nvarchar(50),
  "ScheduledVehicle" nvarchar(50),
  "ScheduledTrailer" nvarchar(50),
  "JobSetAttributes" ntext,
  PRIMARY KEY ("InternalJobSetID")
);

CREATE TABLE "M_Messages" (
  "MessageID" nvarchar(50) NOT NULL,
  "Sender" nvarchar(50) NOT NULL,
  "MessageDate" datetime NOT NULL,
  "MessageTitle" nvarchar(50) NOT NULL,
  "MessageText" nvarchar(1000) NOT NULL,
  "InternalJobSetID" nvarchar(50),
  "OperatingSiteID" nvarchar(50),
  "UserID" nvarchar(50),
  "SerialNo" nvarchar(50),
  "Deleted" nchar(1) NOT NULL,
  "MessageAttributes" ntext,
  "ReceiptRequired" nchar(1) NOT NULL,
  "CreationDate" datetime,
  PRIMARY KEY ("MessageID")
);

CREATE TABLE "M_PhoneNumbers" (
  "PhoneNumberID" int NOT NULL,
  "PhoneNumber" nvarchar(50) NOT NULL,
  "Description" nvarchar(50),
  "InternalJobSetID" nvarchar(50),
  "OperatingSiteID" nvarchar(50),
  "InternalJobID" nvarchar(50),
  "UserID" nvarchar(50),
  "EmergencyNumber" bit NOT NULL,
  "PhoneNumberAttributes" ntext,
  PRIMARY KEY ("PhoneNumberID")
);

CREATE TABLE "M_Questionnaire" (
  "QuestionnaireID" nvarchar(50) NOT NULL,
  "QuestionnaireVersion" nvarchar(50) NOT NULL,
  "Questions" ntext NOT NULL,
  "MenuClass" nvarchar(50),
  "MenuIcon" nvarchar(50),
  "MenuIconSource" nvarchar(50),
  "MenuSubTitleType" nchar(1),
  PRIMARY KEY ("QuestionnaireID", "QuestionnaireVersion")
);

CREATE TABLE "M_TaskData" (
  "InternalTaskID" nvarchar(50) NOT NULL,
  "InternalJobSetID" nvarchar(50),
  "InternalJobID" nvarchar(50) NOT NULL,
  "DisplayedTaskID" nvarchar(50),
  "TaskDisplayOrder" int,
  "TaskType" nvarchar(50) NOT NULL,
  "TaskSubType" nvarchar(50),
  "OnceOnlyTask" nchar(1),
  "TaskCreationTime" datetime,
  "UserCreated" nchar(1),
  "TaskLastServerUpdate" datetime,
  "TaskPreRequisites" ntext,
  "SignatureRequired" nchar(1),
  "PhotoRequired" nchar(1),
  "TaskAttributes" ntext,
  PRIMARY KEY ("InternalTaskID")
);

CREATE TABLE "M_User" (
  "OperatingSiteID" nvarchar(50) NOT NULL,
  "UserID" nvarchar(50) NOT NULL,
  "Password" nvarchar(50) NOT NULL,
  "UserName" nvarchar(50) NOT NULL,
  "FullManifest" nchar(1) NOT NULL,
  "AssignedHHTID" nvarchar(50),
  "UserAttributes" ntext,
  "LoggedOn" nchar(1),
  "LoggedOnUniqueName" nvarchar(50),
  "LoggedOnDateTime" datetime,
  PRIMARY KEY ("OperatingSiteID", "UserID")
);

CREATE TABLE "M_Vehicle" (
  "VehicleID" nvarchar(50) NOT NULL,
  "VehicleTypeID" nvarchar(50) NOT NULL,
  "VehicleName" nvarchar(50),
  "Active" nchar(1) NOT NULL,
  "LastOdometer" int,
  "LastVehicleCheck" datetime,
  "LastVehicleCheckStatus" nchar(1),
  "LastDefectSheetNumber" nvarchar(50),
  "LastFueledDate" datetime,
  "CurrentCapturedQuestionnaireID" uniqueidentifier,
  "CapturedFuelQuestionnaireID" uniqueidentifier,
  PRIMARY KEY ("VehicleID")
);

CREATE TABLE "M_VehicleClass" (
  "VehicleClassID" nvarchar(50) NOT NULL,
  "HasTrailer" nchar(1) NOT NULL,
  "IsTrailer" nchar(1) NOT NULL,
  "Behaviour" ntext,
  PRIMARY KEY ("VehicleClassID")
);

CREATE TABLE "M_VehicleType" (
  "VehicleTypeID" nvarchar(50) NOT NULL,
  "VehicleClassID" nvarchar(50) NOT NULL,
  "FuelTypes" nvarchar(50) NOT NULL,
  "RequiresVehicleChecks" nchar(1) NOT NULL,
  "HasFridge" nchar(1) NOT NULL,
  "OdometerUnit" nchar(1) NOT NULL,
  "Behaviour" ntext,
  PRIMARY KEY ("VehicleTypeID")
);

CREATE TABLE "S_Categories" (
  "AutoID" int NOT NULL,
  "ID" nvarchar(21) NOT NULL,
  "ApplicableFunction" nvarchar(10) NOT NULL,
  "Category" nvarchar(10) NOT NULL,
  "ApplicableJobType" nvarchar(500) NOT NULL,
  "ApplicableTaskType" nvarchar(500),
  "DisplaySequence" int NOT NULL,
  "CategoryAttributes" ntext,
  PRIMARY KEY ("AutoID")
);

CREATE TABLE "S_ClientIndices" (
  "ID" uniqueidentifier NOT NULL,
  "TableName" nvarchar(50) NOT NULL,
  "IndexOptions" nvarchar(1000) NOT NULL,
  "Created" nchar(1) NOT NULL,
  PRIMARY KEY ("ID")
);

CREATE TABLE "S_Codes" (
  "AutoID" int NOT NULL,
  "ID" nvarchar(32) NOT NULL,
  "CategoryID" nvarchar(21) NOT NULL,
  "StatusCode" nvarchar(10) NOT NULL,
  "DisplaySequence" int NOT NULL,
  "Behaviour" nvarchar(500),
  "Def" nvarchar(500),
  "ShowInList" nchar(1) NOT NULL,
  "ParentStatus" nvarchar(32),
  "ApplicableItemTypes" nvarchar(500),
  "CodeAttributes" ntext,
  PRIMARY KEY ("AutoID")
);

CREATE TABLE "S_DeviceAppConfig" (
  "AutoID" int NOT NULL,
  "ConfigGroup" nvarchar(20) NOT NULL,
  "ConfigKey" nvarchar(50) NOT NULL,
  "ConfigSubKey" nvarchar(50),
  "ConfigElement" int,
  "MinAppVer" nvarchar(20) NOT NULL,
  "DeviceType" nvarchar(50) NOT NULL,
  "UserSiteID" nvarchar(50) NOT NULL,
  "UserID" nvarchar(50) NOT NULL,
  "CustomerDeviceID" nvarchar(50) NOT NULL,
  "DeviceESN" nvarchar(50) NOT NULL,
  "Value" nvarchar(50),
  "Image" image,
  "ImageFormat" nvarchar(3),
  PRIMARY KEY ("AutoID")
);

CREATE TABLE "S_EventType" (
  "EventType" nvarchar(50) NOT NULL,
  "RecordGPS" nchar(1) NOT NULL,
  "EventGroup" nvarchar(50) NOT NULL,
  "Additional1" nvarchar(50) NOT NULL,
  "Additional2" nvarchar(50) NOT NULL,
  "TimeLog" nchar(1) NOT NULL,
  "Attributes" ntext,
  PRIMARY KEY ("EventType")
);

CREATE TABLE "S_IdentifierSubTypes" (
  "IdentifierType" nvarchar(50) NOT NULL,
  "IdentifierSubType" nvarchar(50) NOT NULL,
  "Regex" nvarchar(1000) NOT NULL,
  "Symbologies" nvarchar(1000) NOT NULL,
  "Substitutions" nvarchar(1000) NOT NULL,
  "CheckDigitAlgo" nvarchar(1000) NOT NULL,
  PRIMARY KEY ("IdentifierType", "IdentifierSubType")
);

CREATE TABLE "S_IdentifierTypes" (
  "IdentifierType" nvarchar(50) NOT NULL,
  "InputMask" nvarchar(200) NOT NULL,
  "Attributes" nvarchar(1000) NOT NULL,
  PRIMARY KEY ("IdentifierType")
);

CREATE TABLE "S_ItemType" (
  "ItemTypeID" nvarchar(50) NOT NULL,
  "UOM" nvarchar(50) NOT NULL,
  "ItemTypeAttributes" ntext,
  PRIMARY KEY ("ItemTypeID")
);

CREATE TABLE "S_JobClass" (
  "JobClassID" nvarchar(50) NOT NULL,
  "TaskPrerequisiteRules" ntext NOT NULL,
  "TaskFailureRules" ntext NOT NULL,
  "ClassAttributes" ntext,
  "JobArrivedRules" ntext,
  PRIMARY KEY ("JobClassID")
);

CREATE TABLE "S_JobType" (
  "JobTypeID" nvarchar(50) NOT NULL,
  "JobTypeCategory" nchar(1),
  "ClassName" nvarchar(50),
  "JobTypeAttributes" ntext,
  PRIMARY KEY ("JobTypeID")
);

CREATE TABLE "S_Language" (
  "AutoID" int NOT NULL,
  "LanguageID" nvarchar(10) NOT NULL,
  "MinAppVer" nvarchar(20) NOT NULL,
  "ControlType" nvarchar(50),
  "FormName" nvarchar(100) NOT NULL,
  "ControlName" nvarchar(100) NOT NULL,
  "ControlElement" int,
  "ElementName" nvarchar(100),
  "Text" ntext NOT NULL,
  PRIMARY KEY ("AutoID")
);

CREATE TABLE "S_ScheduledProcesses" (
  "ScheduleName" nvarchar(50) NOT NULL,
  "ScheduleProcess" nvarchar(50) NOT NULL,
  "ScheduleType" nvarchar(10) NOT NULL,
  "ScheduleOrdinal" int NOT NULL,
  "ScheduleHour" int NOT NULL,
  "ProcessAttributes" ntext,
  "LastRun" datetime,
  PRIMARY KEY ("ScheduleName")
);

CREATE TABLE "S_SoftwarePackages" (
  "PackageID" int NOT NULL,
  "ReleaseNumber" nvarchar(50) NOT NULL,
  "Description" nvarchar(50) NOT NULL,
  "ReleaseDate" datetime NOT NULL,
  "FileName" nvarchar(50) NOT NULL,
  "PackageLocation" nvarchar(50) NOT NULL,
  PRIMARY KEY ("PackageID")
);

CREATE TABLE "S_TaskType" (
  "TaskTypeID" nvarchar(50) NOT NULL,
  "TaskTypeCategory" nchar(1) NOT NULL,
  "ClassName" nvarchar(50) NOT NULL,
  "ImpliesJobStarted" nchar(1),
  "AutoStartTaskOnArrival" nchar(1),
  "TaskTypeAttributes" ntext,
  "TaskLabelAttributes" ntext,
  "Direction" nvarchar(10) NOT NULL,
  PRIMARY KEY ("TaskTypeID")
);

CREATE TABLE "S_TypeDescription" (
  "AutoID" int NOT NULL,
  "ParentTable" nchar(3) NOT NULL,
  "CodeID" nvarchar(50) NOT NULL,
  "LanguageID" nchar(10) NOT NULL,
  "LongText" nvarchar(50) NOT NULL,
  "ShortText" nvarchar(15) NOT NULL,
  PRIMARY KEY ("AutoID")
);

CREATE TABLE "U_ItemData" (
  "InternalItemID" nvarchar(50) NOT NULL,
  "InternalJobSetID" nvarchar(50) NOT NULL,
  "CurrentCapturedRecordID" uniqueidentifier,
  "Updated" nchar(1),
  PRIMARY KEY ("InternalItemID")
);

CREATE TABLE "U_JobData" (
  "InternalJobID" nvarchar(50) NOT NULL,
  "InternalJobSetID" nvarchar(50) NOT NULL,
  "CurrentCapturedRecordID" uniqueidentifier,
  "JobAcceptTime" datetime,
  "JobAcceptGPS" uniqueidentifier,
  "JobAcceptAnswer" nchar(1),
  "JobAcceptReason" nvarchar(50),
  "JobStarted" nchar(1),
  "JobStartedTime" datetime,
  "JobStartedGPS" uniqueidentifier,
  "JobCompleted" nchar(1),
  "JobCompletedTime" datetime,
  "JobCompletedGPS" uniqueidentifier,
  "MergedIntoJobID" nvarchar(50),
  "FinalJobSequence" numeric(15,5),
  "ResultSummary" ntext,
  "JobEnRouteTime" datetime,
  "JobEnRouteGPS" uniqueidentifier,
  "Updated" nchar(1),
  "JobReceivedTime" datetime,
  "JobReceivedGPS" uniqueidentifier,
  PRIMARY KEY ("InternalJobID")
);

CREATE TABLE "U_JobSetData" (
  "InternalJobSetID" nvarchar(50) NOT NULL,
  "CurrentCapturedRecordID" uniqueidentifier,
  "Status" nvarchar(32),
  "Updated" nchar(1),
  PRIMARY KEY ("InternalJobSetID")
);

CREATE TABLE "U_TaskData" (
  "InternalTaskID" nvarchar(50) NOT NULL,
  "InternalJobSetID" nvarchar(50) NOT NULL,
  "CurrentCapturedRecordID" uniqueidentifier,
  "Updated" nchar(1),
  PRIMARY KEY ("InternalTaskID")
);

CREATE TABLE "V_AvailableJobSet" (
  "InternalJobSetID" nvarchar(50) NOT NULL,
  "JobSetDate" datetime,
  "JobSetDuration" int NOT NULL,
  "ScheduledUser" nvarchar(50),
  "OperatingSiteID" nvarchar(50) NOT NULL,
  PRIMARY KEY ("InternalJobSetID")
);

CREATE TABLE "V_Sites" (
  "SiteID" nvarchar(50) NOT NULL,
  "SiteTypeID" nvarchar(50) NOT NULL,
  "SiteName" nvarchar(50) NOT NULL,
  "FlatNo" nvarchar(50),
  "BuildingNameNo" nvarchar(50),
  "StreetAddress" nvarchar(50),
  "District" nvarchar(50),
  "Town" nvarchar(50),
  "County" nvarchar(50),
  "Country" nvarchar(50),
  "Postcode" nvarchar(20),
  "SiteAttributes" ntext,
  "Region" nvarchar(50),
  "Area" nvarchar(50),
  PRIMARY KEY ("SiteID")
);

CREATE TABLE "Z_HHTMetrics" (
  "ID" uniqueidentifier NOT NULL,
  "SerialNo" nvarchar(50) NOT NULL,
  "OperatingSiteID" nvarchar(50),
  "UserID" nvarchar(50),
  "MetricDate" datetime NOT NULL,
  "MetricGroup" nvarchar(50) NOT NULL,
  "MetricSubGroup" nvarchar(50) NOT NULL,
  "MetricKey" nvarchar(50) NOT NULL,
  "MetricValue" int NOT NULL,
  "Context" ntext,
  PRIMARY KEY ("ID")
);

-- ---- kept by the server only

-- Projects the server serves (the client's @ProjectCode_Filter).
CREATE TABLE Server_Project (ProjectCode TEXT NOT NULL PRIMARY KEY, Description TEXT);
-- Tables devices only upload to: their rows are never sent down.
CREATE TABLE Server_UploadOnlyTable (TableName TEXT NOT NULL PRIMARY KEY);
-- Every item the data queues sent (Record).
CREATE TABLE Server_DataRecord (ID INTEGER PRIMARY KEY AUTOINCREMENT, SerialNo TEXT, Header TEXT, Payload TEXT, ReceivedAt TEXT);
-- Commands for a device, sent with every answer to its Record as "<Header>" with payload "<ID>,<Payload>" until acknowledged (A <ID>):
-- D folder listing, F file request (FileType,FileName), S sync (Profile), Z table sizes, L log level, N phone number, Q ack only.
CREATE TABLE Server_Command (ID INTEGER PRIMARY KEY AUTOINCREMENT, SerialNo TEXT NOT NULL, Header TEXT NOT NULL, Payload TEXT, SentAt TEXT, AckedAt TEXT);
-- Jobs in progress on a device (SetJobInProgress / ClearJobInProgress).
CREATE TABLE Server_JobInProgress (InternalJobID TEXT NOT NULL PRIMARY KEY, SerialNo TEXT NOT NULL, ClientId TEXT, Since TEXT);
-- Job sets taken by a device (CreateCapturedJobSetRecord).
CREATE TABLE Server_CapturedJobSet (CapturedJobSetID TEXT NOT NULL PRIMARY KEY, InternalJobSetID TEXT NOT NULL, PrimaryUserID TEXT, Status TEXT, SerialNo TEXT, RecordedAt TEXT);
-- Update mode changes waiting for a device (Automatic / Manual).
CREATE TABLE Server_UpdateMode (SerialNo TEXT NOT NULL PRIMARY KEY, PendingMode TEXT NOT NULL);
-- MSD configuration per device type ('*' = any) and software version.
CREATE TABLE Server_MSDConfig (HHTType TEXT NOT NULL, SoftwareVersion TEXT NOT NULL, Config TEXT NOT NULL, PRIMARY KEY (HHTType, SoftwareVersion));
-- Files uploaded by devices (UploadFile).
CREATE TABLE Server_File (ID INTEGER PRIMARY KEY AUTOINCREMENT, SerialNo TEXT, FileType TEXT, FileName TEXT NOT NULL, FileLastWriteTime TEXT, ReceivedAt TEXT, Length INTEGER, Content BLOB);
