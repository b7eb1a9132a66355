-- IM2 server stand-in: the seed data of the server database, loaded after schema.sql at every start.
-- One project (EPOD); two operating sites (DEPOT1 with its drivers, DEPOT2); vehicles and trailers; the device
-- configuration the jobs read (S_DeviceAppConfig); codes, categories and their texts; job classes, job, task and item
-- types; questionnaires; a job set for driver DRV1 at DEPOT1 for today whose jobs cover every task the program offers;
-- messages, phone numbers and the screen texts the program reads without a default (S_Language).
-- Logon: site DEPOT1, users DRV1 / DRV2 / SUP1, password 1234 (stored as Base64(SHA1(salt + user + password)), salt IM2).
-- Dates are relative to the day the server starts.

-- ---- the server's own tables

INSERT INTO Server_Project (ProjectCode, Description) VALUES ('EPOD', 'IM2 EPOD proof of delivery');

INSERT INTO Server_UploadOnlyTable (TableName) VALUES
 ('C_Events'), ('C_HHT'), ('C_Questionnaire'), ('C_MessageAcknowledgement'), ('Z_HHTMetrics'), ('C_GPS'),
 ('C_Image'), ('C_ImageGroup'), ('C_ImageNonUrgent'), ('C_ImageGroupNonUrgent');

-- ---- sites and users

INSERT INTO V_Sites (SiteID, SiteTypeID, SiteName, BuildingNameNo, StreetAddress, Town, County, Country, Postcode, SiteAttributes, Region, Area) VALUES
 ('DEPOT1', 'DEPOT', 'North Depot', 'Unit 1', 'Dock Road', 'Leeds', 'West Yorkshire', 'UK', 'LS1 1AA',
  '<Attributes><DefaultLanguageCode>en-GB</DefaultLanguageCode><DefaultCurrencyCode>GBP</DefaultCurrencyCode><TimeZoneDescription>GMT London,Dublin</TimeZoneDescription></Attributes>', 'North', 'Yorkshire'),
 ('DEPOT2', 'DEPOT', 'South Depot', 'Unit 7', 'Quay Street', 'Bristol', 'Avon', 'UK', 'BS1 4DJ',
  '<Attributes><DefaultLanguageCode>en-GB</DefaultLanguageCode><DefaultCurrencyCode>GBP</DefaultCurrencyCode><TimeZoneDescription>GMT London,Dublin</TimeZoneDescription></Attributes>', 'South', 'West');

INSERT INTO M_User (OperatingSiteID, UserID, Password, UserName, FullManifest, AssignedHHTID, UserAttributes, LoggedOn) VALUES
 ('DEPOT1', 'DRV1', '8F/CnjcKCqlL51u1NTtJ+lsxkho=', 'Dave Driver', 'Y', NULL, NULL, 'N'),
 ('DEPOT1', 'DRV2', '6THDyDAScBjnhy4IwH6/eHYJAQA=', 'Dana Driver', 'Y', NULL, '<Attributes><AllowOwnVehicle>true</AllowOwnVehicle></Attributes>', 'N'),
 ('DEPOT1', 'SUP1', '0XluGsnXl6+M8zyerdW19h3wGDo=', 'Sam Supervisor', 'Y', NULL, NULL, 'N');

-- ---- vehicles and trailers

INSERT INTO M_VehicleClass (VehicleClassID, HasTrailer, IsTrailer, Behaviour) VALUES
 ('TRACTOR', 'Y', 'N', NULL),
 ('VAN', 'N', 'N', NULL),
 ('TRAILER', 'N', 'Y', NULL);

INSERT INTO M_VehicleType (VehicleTypeID, VehicleClassID, FuelTypes, RequiresVehicleChecks, HasFridge, OdometerUnit, Behaviour) VALUES
 ('TRACTOR44', 'TRACTOR', 'DIESEL', 'Y', 'N', 'M', NULL),
 ('VAN35', 'VAN', 'DIESEL', 'Y', 'N', 'M', NULL),
 ('TRAILER13', 'TRAILER', 'NONE', 'Y', 'N', 'M', NULL);

INSERT INTO M_Vehicle (VehicleID, VehicleTypeID, VehicleName, Active, LastOdometer) VALUES
 ('VEH1', 'TRACTOR44', 'AB12 CDE', 'Y', 120500),
 ('VEH2', 'VAN35', 'FG34 HIJ', 'Y', 40210),
 ('TRL1', 'TRAILER13', 'Trailer 1', 'Y', NULL),
 ('TRL2', 'TRAILER13', 'Trailer 2', 'Y', NULL);

-- ---- device configuration (blank DeviceType/UserSiteID/UserID/CustomerDeviceID/DeviceESN: every device, site and user)

INSERT INTO S_DeviceAppConfig (AutoID, ConfigGroup, ConfigKey, ConfigSubKey, ConfigElement, MinAppVer, DeviceType, UserSiteID, UserID, CustomerDeviceID, DeviceESN, Value) VALUES
 (1, 'Constraints', 'MaxDeviceUsers', NULL, NULL, '0.0', '', '', '', '', '', '1'),
 (2, 'Logon', 'PasswordEnabled', NULL, NULL, '0.0', '', '', '', '', '', '1'),
 (3, 'Logon', 'PasswordMasked', NULL, NULL, '0.0', '', '', '', '', '', '1'),
 (4, 'Logon', 'PasswordHashed', NULL, NULL, '0.0', '', '', '', '', '', '1'),
 (5, 'Logon', 'PasswordSalt', NULL, NULL, '0.0', '', '', '', '', '', 'IM2'),
 (6, 'Config', 'UseVehicles', NULL, NULL, '0.0', '', '', '', '', '', '1'),
 (7, 'Config', 'UserMustStartJourney', NULL, NULL, '0.0', '', '', '', '', '', '0'),
 (8, 'Config', 'ClearJobSetOnNewUserLogon', NULL, NULL, '0.0', '', '', '', '', '', '1'),
 (9, 'Config', 'MinimumClockSetChange', NULL, NULL, '0.0', '', '', '', '', '', '30'),
 (10, 'JobSetSelection', 'Strategy', NULL, NULL, '0.0', '', '', '', '', '', 'BasicStrategy'),
 (11, 'RunActivity', 'PushJobSetDownloaded', NULL, NULL, '0.0', '', '', '', '', '', '1'),
 (12, 'RunActivity', 'EndJourneyWithOpenJobsWarning', NULL, NULL, '0.0', '', '', '', '', '', '1'),
 (13, 'VehicleChecks', 'Questionnaire', NULL, NULL, '0.0', '', '', '', '', '', 'VCHK'),
 (14, 'VehicleChecks', 'OdometerCheckTolerance', NULL, NULL, '0.0', '', '', '', '', '', '100'),
 (15, 'TrailerChecks', 'Questionnaire', NULL, NULL, '0.0', '', '', '', '', '', 'TCHK'),
 (16, 'Debrief', 'ShowScreen', 'EOJ', NULL, '0.0', '', '', '', '', '', '1'),
 (17, 'Debrief', 'StartOdometerQuestionnaire', NULL, NULL, '0.0', '', '', '', '', '', 'VCHK'),
 (18, 'Debrief', 'EndOdometerQuestionnaire', NULL, NULL, '0.0', '', '', '', '', '', 'DEBRIEF'),
 (19, 'Refuel', 'Questionnaire', NULL, NULL, '0.0', '', '', '', '', '', 'REFUEL'),
 (21, 'Signature', 'AllowDisputed', NULL, NULL, '0.0', '', '', '', '', '', '1'),
 (22, 'Signature', 'PresentUpsideDown', NULL, NULL, '0.0', '', '', '', '', '', '0'),
 (23, 'ImageCapture', 'MaxImages', NULL, NULL, '0.0', '', '', '', '', '', '3'),
 (24, 'TimeLog', 'MostRecentFirst', NULL, NULL, '0.0', '', '', '', '', '', '1'),
 (25, 'Config', 'SMSGatewayNumber', NULL, NULL, '0.0', '', '', '', '', '', '07700900123'),
 (26, 'SyncStatus', 'Profile', NULL, NULL, '0.0', '', '', '', '', '', 'JobSet'),
 (27, 'Security', 'UnlockPasswordEntryRequired', NULL, NULL, '0.0', '', '', '', '', '', '1'),
 (28, 'Security', 'UnlockPasswordIfNoUserLogged', NULL, NULL, '0.0', '', '', '', '', '', '0'),
 (160, 'SelectedQuestionnaires', 'Questionnaire', NULL, NULL, '0.0', '', '', '', '', '', 'REFUEL');
-- the lock screen's password mask: ScreenLock reads Logon/PasswordMask
INSERT INTO S_DeviceAppConfig (AutoID, ConfigGroup, ConfigKey, ConfigSubKey, ConfigElement, MinAppVer, DeviceType, UserSiteID, UserID, CustomerDeviceID, DeviceESN, Value) VALUES
 (24000, 'Logon', 'PasswordMask', NULL, NULL, '0.0', '', '', '', '', '', '1');
-- the emergency key's long press on the screens and the lock screen (SetupHotKeys reads Emergency/EmergencyButton/Enabled)
INSERT INTO S_DeviceAppConfig (AutoID, ConfigGroup, ConfigKey, ConfigSubKey, ConfigElement, MinAppVer, DeviceType, UserSiteID, UserID, CustomerDeviceID, DeviceESN, Value) VALUES
 (24001, 'Emergency', 'EmergencyButton', 'Enabled', NULL, '0.0', '', '', '', '', '', '1');

-- the job list's search by address and by item (SearchSelectedProcess, JobSearchController) and a filter of its Filter menu (JobList)
INSERT INTO S_DeviceAppConfig (AutoID, ConfigGroup, ConfigKey, ConfigSubKey, ConfigElement, MinAppVer, DeviceType, UserSiteID, UserID, CustomerDeviceID, DeviceESN, Value) VALUES
 (26000, 'Search', 'AllowAddressSearch', NULL, NULL, '0.0', '', '', '', '', '', '1'),
 (26001, 'Search', 'AllowItemSearch', NULL, NULL, '0.0', '', '', '', '', '', '1'),
 (26002, 'JobListFilter', 'Filter', 'Deliveries', NULL, '0.0', '', '', '', '', '', 'JobType = ''DEL''');
-- Advanced Settings > Maintenance (Maintenance.RunMaintenance): the tasks EntryPoint registers, OrphanedJobSetData and Messages
INSERT INTO S_DeviceAppConfig (AutoID, ConfigGroup, ConfigKey, ConfigSubKey, ConfigElement, MinAppVer, DeviceType, UserSiteID, UserID, CustomerDeviceID, DeviceESN, Value) VALUES
 (28000, 'Maintenance', 'Enabled', NULL, NULL, '0.0', '', '', '', '', '', '1'),
 (28001, 'Maintenance', 'OrphanedData.JobSet', NULL, NULL, '0.0', '', '', '', '', '', '1'),
 (28002, 'Maintenance', 'Messages', NULL, NULL, '0.0', '', '', '', '', '', '1');
-- the load check's extra items (AdditionalItemOptions(ConfigurationLoader) reads DefaultItemType: a type of S_ItemType)
INSERT INTO S_DeviceAppConfig (AutoID, ConfigGroup, ConfigKey, ConfigSubKey, ConfigElement, MinAppVer, DeviceType, UserSiteID, UserID, CustomerDeviceID, DeviceESN, Value) VALUES
 (25000, 'LoadCheck', 'DefaultItemType', NULL, NULL, '0.0', '', '', '', '', '', 'PARCEL');

-- ---- identifiers (item barcodes)

INSERT INTO S_IdentifierTypes (IdentifierType, InputMask, Attributes) VALUES
 ('BARCODE', 'X(20)', ''),
 ('VehicleID', 'X(20)', ''),
 ('RunID', 'X(20)', ''),
 ('UserID', 'X(20)', ''),
 ('ItemHandling', 'X(20)', '');

-- the signatory's name on the signature task's name screen (NameEntryForm reads identifier type SignatoryName)
INSERT INTO S_IdentifierTypes (IdentifierType, InputMask, Attributes) VALUES ('SignatoryName', 'X(50)', '');

INSERT INTO S_IdentifierSubTypes (IdentifierType, IdentifierSubType, Regex, Symbologies, Substitutions, CheckDigitAlgo) VALUES
 ('BARCODE', 'PARCEL', '^(?<ItemID>[A-Z0-9]{4,20})$', 'CODE128.CODE39.KEYED', '', ''),
 ('VehicleID', 'REG', '^(?<VehicleID>[A-Z0-9 ]{2,20})$', 'CODE128.CODE39.KEYED', '', ''),
 ('RunID', 'RUN', '^(?<RunID>[A-Z0-9]{1,20})$', 'CODE128.CODE39.KEYED', '', ''),
 ('UserID', 'USER', '^(?<UserID>[A-Z0-9]{2,20})$', 'CODE128.CODE39.KEYED', '', ''),
 ('ItemHandling', 'ITEM', '^(?<ItemID>[A-Z0-9]{4,20})$', 'CODE128.CODE39.KEYED', '', '');

-- the signatory's name: keyed letters, spaces, dots, apostrophes and hyphens
INSERT INTO S_IdentifierSubTypes (IdentifierType, IdentifierSubType, Regex, Symbologies, Substitutions, CheckDigitAlgo) VALUES ('SignatoryName', 'NAME', '^(?<SignatoryName>[A-Za-z][A-Za-z .''-]{0,49})$', 'KEYED', '', '');

-- ---- job classes, job, task and item types

INSERT INTO S_JobClass (JobClassID, TaskPrerequisiteRules, TaskFailureRules, ClassAttributes, JobArrivedRules) VALUES
 ('STANDARD', 'Prereq.Otherwise.ForAll.This(''PreviousTask'')', 'Prereq.Otherwise.ForAll.True', NULL, 'Prereq.Otherwise.ForAll.True'),
 ('ANYORDER', 'Prereq.Otherwise.ForAll.True', 'Prereq.Otherwise.ForAll.True', NULL, 'Prereq.Otherwise.ForAll.True');

INSERT INTO S_JobType (JobTypeID, JobTypeCategory, ClassName, JobTypeAttributes) VALUES
 ('DEL', 'I', 'STANDARD', NULL),
 ('COL', 'I', 'STANDARD', '<Attributes><CheckAndMarkInProgress>Y</CheckAndMarkInProgress></Attributes>'),
 ('RET', 'I', 'ANYORDER', '<Attributes><Optional>true</Optional></Attributes>');

INSERT INTO S_TaskType (TaskTypeID, TaskTypeCategory, ClassName, ImpliesJobStarted, AutoStartTaskOnArrival, TaskTypeAttributes, TaskLabelAttributes, Direction) VALUES
 ('JOBSTART', 'I', 'JobStartTask', 'Y', 'N', NULL, NULL, 'NA'),
 ('CONFIRMLOC', 'I', 'ConfirmLocationTask', 'N', 'N', NULL, NULL, 'NA'),
 ('SCANVEH', 'I', 'ScanVehicleTask', 'N', 'N', NULL, NULL, 'NA'),
 ('DELIVER', 'I', 'STDItemDeliveryTaskA', 'Y', 'N', '<Attributes><ItemType>PARCEL</ItemType></Attributes>', NULL, 'OFF'),
 ('COLLECT', 'I', 'STDItemCollectionTaskA', 'Y', 'N', '<Attributes><ItemType>PARCEL</ItemType><AdditionalItemsAllowed>true</AdditionalItemsAllowed><AdditionalItemType>PARCEL</AdditionalItemType><AdditionalItemMatchMode>S</AdditionalItemMatchMode></Attributes>', NULL, 'ON'),
 ('SIGN', 'I', 'SignatureCaptureTask', 'N', 'N', NULL, NULL, 'NA'),
 ('QUEST', 'I', 'QuestionnaireTask', 'N', 'N', '<Attributes><Questionnaire><Type>DELQ</Type><Version>1</Version></Questionnaire></Attributes>', NULL, 'NA'),
 ('PRINT', 'I', 'STDPrintTask', 'N', 'N', NULL, NULL, 'NA'),
 ('STATUS', 'I', 'UpdateStatusTask', 'N', 'N', '<Attributes><UpdateJobStatus From="JPAUSE" To="JFAIL"/><MessageId>UpdateStatus</MessageId></Attributes>', NULL, 'NA'),
 ('UNLOAD', 'I', 'UnloadTask', 'Y', 'N', NULL, NULL, 'OFF'),
 ('UNLOADUND', 'I', 'UnloadUndeliveredTask', 'Y', 'N', NULL, NULL, 'OFF'),
 ('LOADCHK', 'I', 'LoadCheckTask', 'N', 'N', NULL, NULL, 'PRESENT');

-- a task that opens a menu item's job, the run notes (MenuItemShortcutTaskProcess reads its MenuItem)
INSERT INTO S_TaskType (TaskTypeID, TaskTypeCategory, ClassName, ImpliesJobStarted, AutoStartTaskOnArrival, TaskTypeAttributes, TaskLabelAttributes, Direction) VALUES
 ('RUNNOTES', 'I', 'MenuItemShortcutTask', 'N', 'N', '<Attributes><MenuItem Name="RunNotesMenuItem" Sentry="RunNotesSentry" Process="RunNotesProcess" /></Attributes>', NULL, 'NA');

INSERT INTO S_ItemType (ItemTypeID, UOM, ItemTypeAttributes) VALUES
 ('PARCEL', 'EA', NULL),
 ('PALLET', 'PAL', NULL);

-- ---- codes and categories (code ID = status code; S_TypeDescription holds their texts)

INSERT INTO S_Categories (AutoID, ID, ApplicableFunction, Category, ApplicableJobType, ApplicableTaskType, DisplaySequence, CategoryAttributes) VALUES
 (1, 'CAT_JSET', 'JSetStatus', 'JobSet', '', NULL, 1, NULL),
 (2, 'CAT_JOB', 'JobStatus', 'Job', '', NULL, 2, NULL),
 (3, 'CAT_JOBFAIL', 'JobStatus', 'JobFail', '', NULL, 3, NULL),
 (4, 'CAT_TASK', 'TaskStatus', 'Task', '', NULL, 4, NULL),
 (5, 'CAT_TASKFAIL', 'TaskStatus', 'TaskFail', '', NULL, 5, NULL),
 (6, 'CAT_ITEMOK', 'ItemStatus', 'Handled', '', NULL, 6, NULL),
 (7, 'CAT_ITEMFAIL', 'ItemStatus', 'NotHandled', '', NULL, 7, NULL),
 (8, 'CAT_XFER', 'XferStatus', 'Transfer', '', NULL, 8, NULL),
 (9, 'CAT_ETA', 'ETAChange', 'ETA', '', NULL, 9, NULL),
 (10, 'CAT_ACCEPT', 'JobAccept', 'Accept', '', NULL, 10, NULL),
 (11, 'CAT_KILLED', 'JobKilled', 'Killed', '', NULL, 11, NULL),
 (12, 'CAT_LOAD', 'LoadCheck', 'LoadCheck', '', NULL, 12, NULL);

-- the item statuses of collection tasks (task type COLLECT), ahead of Handled: their default Done status is Collected
INSERT INTO S_Categories (AutoID, ID, ApplicableFunction, Category, ApplicableJobType, ApplicableTaskType, DisplaySequence, CategoryAttributes) VALUES (26500, 'CAT_ITEMCOL', 'ItemStatus', 'Collected', '', 'COLLECT', 5, NULL);

INSERT INTO S_Codes (AutoID, ID, CategoryID, StatusCode, DisplaySequence, Behaviour, Def, ShowInList, ParentStatus, ApplicableItemTypes, CodeAttributes) VALUES
 (1, 'PD', 'CAT_JSET', 'PD', 1, 'PEND', 'PD', 'Y', NULL, NULL, NULL),
 (2, 'IP', 'CAT_JSET', 'IP', 2, 'PEND', 'IP', 'Y', NULL, NULL, NULL),
 (3, 'IPD', 'CAT_JSET', 'IPD', 3, 'PEND', 'IPD', 'Y', NULL, NULL, NULL),
 (4, 'RB', 'CAT_JSET', 'RB', 4, 'PEND', 'RB', 'Y', NULL, NULL, NULL),
 (5, 'CP', 'CAT_JSET', 'CP', 5, 'DONE', 'CP', 'Y', NULL, NULL, NULL),
 (6, 'CN', 'CAT_JSET', 'CN', 6, 'CANC', 'CN', 'Y', NULL, NULL, NULL),
 (7, 'PT', 'CAT_JSET', 'PT', 7, 'PART', 'PT', 'Y', NULL, NULL, NULL),
 (8, 'JDONE', 'CAT_JOB', 'JDONE', 1, 'DONE', 'Done', 'Y', NULL, NULL, NULL),
 (9, 'JPART', 'CAT_JOB', 'JPART', 2, 'PART', 'Part', 'Y', NULL, NULL, NULL),
 (10, 'JPEND', 'CAT_JOB', 'JPEND', 3, 'PEND', 'Pend', 'N', NULL, NULL, NULL),
 (11, 'JPAUSE', 'CAT_JOB', 'JPAUSE', 4, 'PAUSED', 'Paused', 'N', NULL, NULL, NULL),
 (12, 'JNA', 'CAT_JOB', 'JNA', 5, 'NA', 'NA', 'N', NULL, NULL, NULL),
 (13, 'JFAIL', 'CAT_JOBFAIL', 'JFAIL', 1, 'FAIL', 'Fail', 'Y', NULL, NULL, NULL),
 (14, 'JNOACC', 'CAT_JOBFAIL', 'JNOACC', 2, 'FAIL', NULL, 'Y', NULL, NULL, NULL),
 (15, 'JREF', 'CAT_JOBFAIL', 'JREF', 3, 'FAIL;PERM', NULL, 'Y', NULL, NULL, NULL),
 (16, 'TDONE', 'CAT_TASK', 'TDONE', 1, 'DONE', 'Done', 'Y', 'JDONE', NULL, NULL),
 (17, 'TPART', 'CAT_TASK', 'TPART', 2, 'PART', 'Part', 'Y', 'JPART', NULL, NULL),
 (18, 'TPEND', 'CAT_TASK', 'TPEND', 3, 'PEND', 'Pend', 'N', NULL, NULL, NULL),
 (19, 'TNA', 'CAT_TASK', 'TNA', 4, 'NA', 'NA', 'N', NULL, NULL, NULL),
 (20, 'TFAIL', 'CAT_TASKFAIL', 'TFAIL', 1, 'FAIL', 'Fail', 'Y', 'JFAIL', NULL, NULL),
 (21, 'TNOACC', 'CAT_TASKFAIL', 'TNOACC', 2, 'FAIL', NULL, 'Y', 'JNOACC', NULL, NULL),
 (22, 'DLVD', 'CAT_ITEMOK', 'DLVD', 1, 'DONE', 'Done', 'Y', 'TDONE', NULL, NULL),
 (23, 'COLD', 'CAT_ITEMCOL', 'COLD', 2, 'DONE', 'Done', 'Y', 'TDONE', NULL, NULL),
 (24, 'PRES', 'CAT_ITEMOK', 'PRES', 3, 'DONE', NULL, 'Y', 'TDONE', NULL, NULL),
 (25, 'DMGD', 'CAT_ITEMFAIL', 'DMGD', 1, 'FAIL;PHTO', 'Fail', 'Y', 'TFAIL', NULL, NULL),
 (26, 'REFD', 'CAT_ITEMFAIL', 'REFD', 2, 'FAIL;REJECT', 'Reject', 'Y', 'TFAIL', NULL, NULL),
 (27, 'MISS', 'CAT_ITEMFAIL', 'MISS', 3, 'ABSENT', NULL, 'Y', 'TFAIL', NULL, NULL),
 (28, 'IPEND', 'CAT_ITEMFAIL', 'IPEND', 4, 'PEND', 'Pend', 'N', NULL, NULL, NULL),
 (29, 'XREQ', 'CAT_XFER', 'XREQ', 1, 'PEND', NULL, 'Y', NULL, NULL, NULL),
 (30, 'XDONE', 'CAT_XFER', 'XDONE', 2, 'DONE', 'Done', 'Y', NULL, NULL, NULL),
 (31, 'ETATRAF', 'CAT_ETA', 'ETATRAF', 1, NULL, NULL, 'Y', NULL, NULL, NULL),
 (32, 'ETACUST', 'CAT_ETA', 'ETACUST', 2, NULL, NULL, 'Y', NULL, NULL, NULL),
 (33, 'ACCEPT', 'CAT_ACCEPT', 'ACCEPT', 1, 'DONE', 'Accept', 'N', NULL, NULL, NULL),
 (34, 'REJECT', 'CAT_ACCEPT', 'REJECT', 2, 'REJECT', 'Reject', 'Y', NULL, NULL, NULL),
 (35, 'KILLED', 'CAT_KILLED', 'KILLED', 1, 'CANC', NULL, 'Y', NULL, NULL, NULL),
 (36, 'LCOK', 'CAT_LOAD', 'LCOK', 1, 'DONE', 'Done', 'Y', NULL, NULL, NULL),
 (37, 'LCMISS', 'CAT_LOAD', 'LCMISS', 2, 'ABSENT', NULL, 'Y', NULL, NULL, NULL),
 (38, 'LCPEND', 'CAT_LOAD', 'LCPEND', 3, 'PEND', 'Pend', 'N', NULL, NULL, NULL);

INSERT INTO S_TypeDescription (AutoID, ParentTable, CodeID, LanguageID, LongText, ShortText) VALUES
 (1, 'JOB', 'DEL', 'en-GB', 'Delivery', 'Delivery'),
 (2, 'JOB', 'COL', 'en-GB', 'Collection', 'Collection'),
 (3, 'JOB', 'RET', 'en-GB', 'Return to depot', 'Return'),
 (4, 'TSK', 'JOBSTART', 'en-GB', 'Start job', 'Start'),
 (5, 'TSK', 'CONFIRMLOC', 'en-GB', 'Confirm location', 'Location'),
 (6, 'TSK', 'SCANVEH', 'en-GB', 'Scan vehicle', 'Vehicle'),
 (7, 'TSK', 'DELIVER', 'en-GB', 'Deliver items', 'Deliver'),
 (8, 'TSK', 'COLLECT', 'en-GB', 'Collect items', 'Collect'),
 (9, 'TSK', 'SIGN', 'en-GB', 'Signature', 'Signature'),
 (10, 'TSK', 'QUEST', 'en-GB', 'Delivery questions', 'Questions'),
 (11, 'TSK', 'PRINT', 'en-GB', 'Print receipt', 'Print'),
 (12, 'TSK', 'STATUS', 'en-GB', 'Update status', 'Status'),
 (13, 'TSK', 'UNLOAD', 'en-GB', 'Unload', 'Unload'),
 (14, 'TSK', 'UNLOADUND', 'en-GB', 'Unload undelivered', 'Undelivered'),
 (15, 'TSK', 'LOADCHK', 'en-GB', 'Load check', 'Load check'),
 (16, 'TYP', 'PARCEL', 'en-GB', 'Parcel', 'Parcel'),
 (17, 'TYP', 'PALLET', 'en-GB', 'Pallet', 'Pallet'),
 (18, 'UOM', 'EA', 'en-GB', 'Each', 'Ea'),
 (19, 'UOM', 'PAL', 'en-GB', 'Pallets', 'Pal'),
 (20, 'CAT', 'CAT_JSET', 'en-GB', 'Job set status', 'Job set'),
 (21, 'CAT', 'CAT_JOB', 'en-GB', 'Job completed', 'Completed'),
 (22, 'CAT', 'CAT_JOBFAIL', 'en-GB', 'Job failed', 'Failed'),
 (23, 'CAT', 'CAT_TASK', 'en-GB', 'Task completed', 'Completed'),
 (24, 'CAT', 'CAT_TASKFAIL', 'en-GB', 'Task failed', 'Failed'),
 (25, 'CAT', 'CAT_ITEMOK', 'en-GB', 'Handled', 'Handled'),
 (26, 'CAT', 'CAT_ITEMFAIL', 'en-GB', 'Not handled', 'Not handled'),
 (27, 'CAT', 'CAT_XFER', 'en-GB', 'Transfer', 'Transfer'),
 (28, 'CAT', 'CAT_ETA', 'en-GB', 'ETA change reason', 'ETA reason'),
 (29, 'CAT', 'CAT_ACCEPT', 'en-GB', 'Job acceptance', 'Acceptance'),
 (30, 'CAT', 'CAT_KILLED', 'en-GB', 'Job withdrawn', 'Withdrawn'),
 (31, 'CAT', 'CAT_LOAD', 'en-GB', 'Load check', 'Load check'),
 (32, 'CDE', 'PD', 'en-GB', 'Pre-departure', 'Pre-departure'),
 (33, 'CDE', 'IP', 'en-GB', 'In progress', 'In progress'),
 (34, 'CDE', 'IPD', 'en-GB', 'In progress, jobs done', 'Jobs done'),
 (35, 'CDE', 'RB', 'en-GB', 'Returning to base', 'Returning'),
 (36, 'CDE', 'CP', 'en-GB', 'Complete', 'Complete'),
 (37, 'CDE', 'CN', 'en-GB', 'Cancelled', 'Cancelled'),
 (38, 'CDE', 'PT', 'en-GB', 'Part complete', 'Part'),
 (39, 'CDE', 'JDONE', 'en-GB', 'Completed', 'Done'),
 (40, 'CDE', 'JPART', 'en-GB', 'Part completed', 'Part'),
 (41, 'CDE', 'JPEND', 'en-GB', 'Pending', 'Pending'),
 (42, 'CDE', 'JPAUSE', 'en-GB', 'Paused', 'Paused'),
 (43, 'CDE', 'JNA', 'en-GB', 'Not applicable', 'N/A'),
 (44, 'CDE', 'JFAIL', 'en-GB', 'Failed', 'Failed'),
 (45, 'CDE', 'JNOACC', 'en-GB', 'No access', 'No access'),
 (46, 'CDE', 'JREF', 'en-GB', 'Refused by customer', 'Refused'),
 (47, 'CDE', 'TDONE', 'en-GB', 'Completed', 'Done'),
 (48, 'CDE', 'TPART', 'en-GB', 'Part completed', 'Part'),
 (49, 'CDE', 'TPEND', 'en-GB', 'Pending', 'Pending'),
 (50, 'CDE', 'TNA', 'en-GB', 'Not applicable', 'N/A'),
 (51, 'CDE', 'TFAIL', 'en-GB', 'Failed', 'Failed'),
 (52, 'CDE', 'TNOACC', 'en-GB', 'No access', 'No access'),
 (53, 'CDE', 'DLVD', 'en-GB', 'Delivered', 'Delivered'),
 (54, 'CDE', 'COLD', 'en-GB', 'Collected', 'Collected'),
 (55, 'CDE', 'PRES', 'en-GB', 'Present', 'Present'),
 (56, 'CDE', 'DMGD', 'en-GB', 'Damaged', 'Damaged'),
 (57, 'CDE', 'REFD', 'en-GB', 'Refused', 'Refused'),
 (58, 'CDE', 'MISS', 'en-GB', 'Missing', 'Missing'),
 (59, 'CDE', 'IPEND', 'en-GB', 'Pending', 'Pending'),
 (60, 'CDE', 'XREQ', 'en-GB', 'Transfer requested', 'Requested'),
 (61, 'CDE', 'XDONE', 'en-GB', 'Transferred', 'Transferred'),
 (62, 'CDE', 'ETATRAF', 'en-GB', 'Traffic', 'Traffic'),
 (63, 'CDE', 'ETACUST', 'en-GB', 'Customer request', 'Customer'),
 (64, 'CDE', 'ACCEPT', 'en-GB', 'Accepted', 'Accepted'),
 (65, 'CDE', 'REJECT', 'en-GB', 'Rejected', 'Rejected'),
 (66, 'CDE', 'KILLED', 'en-GB', 'Withdrawn', 'Withdrawn'),
 (67, 'CDE', 'LCOK', 'en-GB', 'On board', 'On board'),
 (68, 'CDE', 'LCMISS', 'en-GB', 'Not on board', 'Missing'),
 (69, 'EVT', 'Day', 'en-GB', 'Working day', 'Day'),
 (70, 'EVT', 'Break', 'en-GB', 'Break', 'Break'),
 (71, 'EVT', 'Lunch', 'en-GB', 'Lunch break', 'Lunch'),
 (72, 'EVT', 'POA', 'en-GB', 'Period of availability', 'POA'),
 (73, 'EVT', 'Journey', 'en-GB', 'Journey', 'Journey'),
 (74, 'EVT', 'Logon', 'en-GB', 'Logged on', 'Logon'),
 (75, 'EVT', 'DrivingShift', 'en-GB', 'Driving shift', 'Driving'),
 (76, 'TRT', 'XREQ', 'en-GB', 'Transfer to another driver', 'Transfer'),
 (77, 'CDE', 'LCPEND', 'en-GB', 'Not checked yet', 'Pending');

-- the menu shortcut task's name (RUNNOTES)
INSERT INTO S_TypeDescription (AutoID, ParentTable, CodeID, LanguageID, LongText, ShortText) VALUES
 (26000, 'TSK', 'RUNNOTES', 'en-GB', 'Read run notes', 'Run notes');
-- the text of the collection tasks' item status category
INSERT INTO S_TypeDescription (AutoID, ParentTable, CodeID, LanguageID, LongText, ShortText) VALUES (26500, 'CAT', 'CAT_ITEMCOL', 'en-GB', 'Collected', 'Collected');

-- ---- events

INSERT INTO S_EventType (EventType, RecordGPS, EventGroup, Additional1, Additional2, TimeLog, Attributes) VALUES
 ('Day', 'Y', 'User', '', '', 'S', NULL),
 ('Break', 'Y', 'User', '', '', 'S', NULL),
 ('Lunch', 'Y', 'User', '', '', 'S', NULL),
 ('POA', 'Y', 'User', '', '', 'S', NULL),
 ('DrivingShift', 'Y', 'User', '', '', 'S', NULL),
 ('Journey', 'Y', 'User', '', '', 'S', '<Attributes><endQuestionnaire type="DEBRIEF" version="1"/></Attributes>'),
 ('Logon', 'Y', 'User', '', '', 'U', NULL),
 ('Job', 'Y', 'Job', '', '', 'N', NULL),
 ('Task', 'Y', 'Job', '', '', 'N', NULL),
 ('Item', 'N', 'Job', '', '', 'N', NULL),
 ('JobArrived', 'Y', 'Job', '', '', 'N', NULL),
 ('JobAccepted', 'Y', 'Job', '', '', 'N', NULL),
 ('JobRejected', 'Y', 'Job', '', '', 'N', NULL),
 ('JobFailed', 'Y', 'Job', '', '', 'N', NULL),
 ('JobPause', 'Y', 'Job', '', '', 'N', NULL),
 ('SignatureRecorded', 'Y', 'Job', '', '', 'N', NULL),
 ('JobSetSelected', 'N', 'JobSet', '', '', 'N', NULL),
 ('JobSetCleared', 'N', 'JobSet', '', '', 'N', NULL),
 ('LoadChecked', 'Y', 'JobSet', '', '', 'N', NULL),
 ('Unloaded', 'Y', 'JobSet', '', '', 'N', NULL),
 ('VehicleCheck', 'Y', 'Vehicle', '', '', 'N', '<attributes><sync><instant id="Notifications" priority="30"/></sync></attributes>'),
 ('TrailerCheck', 'Y', 'Vehicle', '', '', 'N', NULL),
 ('VehicleChange', 'Y', 'Vehicle', '', '', 'N', NULL),
 ('FuelTaken', 'Y', 'Vehicle', '', '', 'N', NULL),
 ('OdometerRead', 'Y', 'Vehicle', '', '', 'N', NULL),
 ('Accident', 'Y', 'Vehicle', '', '', 'S', '<attributes><startQuestionnaire type="ACCIDENT" version="1"/></attributes>'),
 ('Breakdown', 'Y', 'Vehicle', '', '', 'S', NULL),
 ('Maintenance', 'Y', 'Vehicle', '', '', 'S', NULL),
 ('Emergency', 'Y', 'System', '', '', 'N', NULL),
 ('ApplicationStart', 'N', 'System', '', '', 'N', NULL),
 ('ApplicationStop', 'N', 'System', '', '', 'N', NULL),
 ('OperatingSiteSelected', 'N', 'System', '', '', 'N', NULL),
 ('ClockSet', 'N', 'System', '', '', 'N', NULL),
 ('PhoneCall', 'Y', 'System', '', '', 'N', NULL);

-- ---- questionnaires (answers keyed odometer-reading / refuel-amount are read back by the debrief)

INSERT INTO M_Questionnaire (QuestionnaireID, QuestionnaireVersion, Questions, MenuClass, MenuIcon, MenuIconSource, MenuSubTitleType) VALUES
 ('VCHK', '1', '<questionnaire id="VCHK" version="1" title="title"><languages><language langid="en-GB"><add key="title" value="Vehicle checks"/><add key="odometer-reading" value="Odometer reading"/><add key="tyres" value="Tyres and wheels OK?"/><add key="lights" value="Lights and indicators OK?"/><add key="defects" value="Defects seen"/><add key="yes" value="Yes"/><add key="no" value="No"/></language></languages><questions><question type="number" key="odometer-reading" regex="^\d{1,7}$"/><question type="select" key="tyres"><option key="yes" keypress="1"/><option key="no" keypress="2"/></question><question type="select" key="lights"><option key="yes" keypress="1"/><option key="no" keypress="2"/></question><question type="text" key="defects" allowblank="true"/></questions></questionnaire>', NULL, NULL, NULL, NULL),
 ('TCHK', '1', '<questionnaire id="TCHK" version="1" title="title"><languages><language langid="en-GB"><add key="title" value="Trailer checks"/><add key="coupling" value="Coupling secure?"/><add key="doors" value="Doors and seals OK?"/><add key="yes" value="Yes"/><add key="no" value="No"/></language></languages><questions><question type="select" key="coupling"><option key="yes" keypress="1"/><option key="no" keypress="2"/></question><question type="select" key="doors"><option key="yes" keypress="1"/><option key="no" keypress="2"/></question></questions></questionnaire>', NULL, NULL, NULL, NULL),
 ('DEBRIEF', '1', '<questionnaire id="DEBRIEF" version="1" title="title"><languages><language langid="en-GB"><add key="title" value="End of journey debrief"/><add key="odometer-reading" value="Odometer reading"/><add key="incidents" value="Any incidents?"/><add key="notes" value="Notes"/><add key="yes" value="Yes"/><add key="no" value="No"/></language></languages><questions><question type="number" key="odometer-reading" regex="^\d{1,7}$"/><question type="select" key="incidents"><option key="no" keypress="1"/><option key="yes" keypress="2"/></question><question type="text" key="notes" allowblank="true"/></questions></questionnaire>', NULL, NULL, NULL, NULL),
 ('DELQ', '1', '<questionnaire id="DELQ" version="1" title="title"><languages><language langid="en-GB"><add key="title" value="Delivery questions"/><add key="left-where" value="Where were the goods left?"/><add key="reception" value="Reception"/><add key="customer" value="With the customer"/><add key="safe-place" value="Safe place"/><add key="comment" value="Comment"/></language></languages><questions><question type="select" key="left-where"><option key="reception" keypress="1"/><option key="customer" keypress="2"/><option key="safe-place" keypress="3"/></question><question type="text" key="comment" allowblank="true"/></questions></questionnaire>', NULL, NULL, NULL, NULL),
 ('REFUEL', '1', '<questionnaire id="REFUEL" version="1" title="title"><languages><language langid="en-GB"><add key="title" value="Fuel taken"/><add key="refuel-amount" value="Litres taken"/><add key="odometer-reading" value="Odometer reading"/></language></languages><questions><question type="number" key="refuel-amount"/><question type="number" key="odometer-reading" regex="^\d{1,7}$"/></questions></questionnaire>', NULL, NULL, NULL, NULL),
 ('ACCIDENT', '1', '<questionnaire id="ACCIDENT" version="1" title="title"><languages><language langid="en-GB"><add key="title" value="Accident report"/><add key="injuries" value="Anyone injured?"/><add key="other-party" value="Other party registration"/><add key="photos" value="Photos of the damage"/><add key="yes" value="Yes"/><add key="no" value="No"/></language></languages><questions><question type="select" key="injuries"><option key="yes" keypress="1"/><option key="no" keypress="2"/></question><question type="text" key="other-party" allowblank="true"/><question type="photo" key="photos" allowblank="true"/></questions></questionnaire>', NULL, NULL, NULL, NULL);

-- ---- job sets: JS1001 (DEPOT1, driver DRV1, today, vehicle VEH1 with trailer TRL1), JS1002 (DEPOT1, DRV2, tomorrow),
--      JS2001 (DEPOT2, not scheduled)

INSERT INTO M_JobSetData (InternalJobSetID, OperatingSiteID, CustomerJobSetID, JobSetDate, JobSetDuration, DisplayedJobSetID, ScheduledUser, ScheduledVehicle, ScheduledTrailer, JobSetAttributes) VALUES
 ('JS1001', 'DEPOT1', 'RUN1', datetime('now', 'start of day'), 1, 'RUN1', 'DRV1', 'VEH1', 'TRL1', '<Attributes><AdditionalInformation><Line>Load from bay 3.</Line><Line label="Depot">Call before returning.</Line></AdditionalInformation><Debrief><Display type="info">User</Display><Display type="info">Vehicle</Display><Display type="task">DELIVER</Display><Display type="taskdetails">DELIVER</Display></Debrief></Attributes>'),
 ('JS1002', 'DEPOT1', 'RUN2', datetime('now', 'start of day', '+1 day'), 1, 'RUN2', 'DRV2', 'VEH2', NULL, NULL),
 ('JS2001', 'DEPOT2', 'RUN9', datetime('now', 'start of day'), 1, 'RUN9', NULL, NULL, NULL, NULL);

INSERT INTO V_AvailableJobSet (InternalJobSetID, JobSetDate, JobSetDuration, ScheduledUser, OperatingSiteID)
 SELECT InternalJobSetID, JobSetDate, JobSetDuration, ScheduledUser, OperatingSiteID FROM M_JobSetData;

INSERT INTO M_JobData (InternalJobID, InternalJobSetID, DisplayedJobID, JobSequence, JobType, CompanyID, JobActive, JobWindowStart, JobWindowEnd, JobScheduledETA, JobAcceptRequired, JobCreationTime, JobLastServerUpdate,
  Addressee, Organisation, FlatNo, BuildingNameNo, StreetAddress, District, Town, County, Region, Country, Postcode, SiteID, FilterGroupValue, SiteAttributes, SiteType, SiteSignatories, SignatureRequired, PhotoRequired, Mergeable, JobAttributes, Account, SubAccount) VALUES
 ('J1001', 'JS1001', 'D-001', 1, 'DEL', 'ACME', 'Y', datetime('now', 'start of day', '+9 hours'), datetime('now', 'start of day', '+12 hours'), datetime('now', 'start of day', '+10 hours'), 'N', datetime('now', 'start of day', '-1 day'), datetime('now', 'start of day', '-1 day'),
  'Jane Smith', 'Acme Supplies', NULL, '12', 'High Street', 'Headingley', 'Leeds', 'West Yorkshire', 'North', 'UK', 'LS6 2AB', 'CUST1', NULL, '<Attributes><SiteName>Acme Supplies</SiteName><ShortAddress>12 High Street</ShortAddress><Signees><Signee>Jane Smith</Signee><Signee>John Smith</Signee></Signees><Contacts><Contact Name="Jane Smith"><PhoneNumber1>0113 496 0123</PhoneNumber1><PhoneNumber2>07700 900123</PhoneNumber2></Contact></Contacts></Attributes>', 'CUSTOMER', NULL, 'Y', 'N', 'N', '<Attributes><CustomerReference1>PO-4411</CustomerReference1><JobShortDescription>2 parcels</JobShortDescription><JobSize>2</JobSize><LocationIdentifier>CUST1</LocationIdentifier><LocationIdentifierMandatory>false</LocationIdentifierMandatory></Attributes>', 'ACC1', NULL),
 ('J1002', 'JS1001', 'C-002', 2, 'COL', 'BETA', 'Y', datetime('now', 'start of day', '+12 hours'), datetime('now', 'start of day', '+15 hours'), datetime('now', 'start of day', '+13 hours'), 'N', datetime('now', 'start of day', '-1 day'), datetime('now', 'start of day', '-1 day'),
  'Bob Brown', 'Beta Retail', 'Flat 2', '40', 'Park Lane', NULL, 'Leeds', 'West Yorkshire', 'North', 'UK', 'LS1 5EF', 'CUST2', NULL, '<Attributes><SiteName>Beta Retail</SiteName><ShortAddress>40 Park Lane</ShortAddress><Signees><Signee>Bob Brown</Signee></Signees><Contacts><Contact Name="Bob Brown"><PhoneNumber1>0113 496 0456</PhoneNumber1></Contact></Contacts></Attributes>', 'CUSTOMER', NULL, 'Y', 'N', 'N', '<Attributes><JobShortDescription>Return of 1 parcel</JobShortDescription><JobSize>1</JobSize></Attributes>', 'ACC2', NULL),
 ('J1003', 'JS1001', 'R-003', 3, 'RET', NULL, 'Y', datetime('now', 'start of day', '+15 hours'), datetime('now', 'start of day', '+18 hours'), datetime('now', 'start of day', '+16 hours'), 'N', datetime('now', 'start of day', '-1 day'), datetime('now', 'start of day', '-1 day'),
  'Goods in', 'North Depot', NULL, 'Unit 1', 'Dock Road', NULL, 'Leeds', 'West Yorkshire', 'North', 'UK', 'LS1 1AA', 'DEPOT1', NULL, '<Attributes><SiteName>North Depot</SiteName><ShortAddress>Dock Road</ShortAddress><Contacts><Contact Name="Goods in"><PhoneNumber1>0113 496 0001</PhoneNumber1></Contact></Contacts></Attributes>', 'DEPOT', NULL, 'N', 'N', 'N', '<Attributes><JobShortDescription>Unload at depot</JobShortDescription></Attributes>', NULL, NULL),
 ('J1101', 'JS1002', 'D-101', 1, 'DEL', 'ACME', 'Y', NULL, NULL, NULL, 'N', datetime('now', 'start of day'), datetime('now', 'start of day'),
  'Jane Smith', 'Acme Supplies', NULL, '12', 'High Street', NULL, 'Leeds', NULL, NULL, 'UK', 'LS6 2AB', 'CUST1', NULL, NULL, 'CUSTOMER', NULL, 'Y', 'N', 'N', NULL, 'ACC1', NULL),
 ('J2001', 'JS2001', 'D-901', 1, 'DEL', 'GAMMA', 'Y', NULL, NULL, NULL, 'N', datetime('now', 'start of day'), datetime('now', 'start of day'),
  'Gary Green', 'Gamma Ltd', NULL, '3', 'Mill Lane', NULL, 'Bristol', NULL, NULL, 'UK', 'BS2 0AA', 'CUST9', NULL, NULL, 'CUSTOMER', NULL, 'Y', 'N', 'N', NULL, 'ACC9', NULL);

-- two jobs of JS1001 that the driver must accept or reject first (JobAcceptRequired '?': JobSummaryProcess canRejectJob)
INSERT INTO M_JobData (InternalJobID, InternalJobSetID, DisplayedJobID, JobSequence, JobType, CompanyID, JobActive, JobWindowStart, JobWindowEnd, JobScheduledETA, JobAcceptRequired, JobCreationTime, JobLastServerUpdate,
  Addressee, Organisation, FlatNo, BuildingNameNo, StreetAddress, District, Town, County, Region, Country, Postcode, SiteID, FilterGroupValue, SiteAttributes, SiteType, SiteSignatories, SignatureRequired, PhotoRequired, Mergeable, JobAttributes, Account, SubAccount) VALUES
 ('J26000', 'JS1001', 'D-004', 4, 'DEL', 'DELTA', 'Y', datetime('now', 'start of day', '+13 hours'), datetime('now', 'start of day', '+16 hours'), datetime('now', 'start of day', '+14 hours'), '?', datetime('now', 'start of day'), datetime('now', 'start of day'),
  'Dan Day', 'Delta Foods', NULL, '7', 'Mill Road', NULL, 'Leeds', 'West Yorkshire', 'North', 'UK', 'LS9 8DD', 'CUST4', NULL, NULL, 'CUSTOMER', NULL, 'N', 'N', 'N', '<Attributes><JobShortDescription>Added job: 1 parcel</JobShortDescription></Attributes>', 'ACC4', NULL),
 ('J26001', 'JS1001', 'D-005', 5, 'DEL', 'EPSILON', 'Y', datetime('now', 'start of day', '+14 hours'), datetime('now', 'start of day', '+17 hours'), datetime('now', 'start of day', '+15 hours'), '?', datetime('now', 'start of day'), datetime('now', 'start of day'),
  'Eve Evans', 'Epsilon Ltd', NULL, '21', 'Canal Street', NULL, 'Leeds', 'West Yorkshire', 'North', 'UK', 'LS2 7EE', 'CUST5', NULL, NULL, 'CUSTOMER', NULL, 'N', 'N', 'N', '<Attributes><JobShortDescription>Added job: 1 parcel</JobShortDescription></Attributes>', 'ACC5', NULL);

INSERT INTO M_TaskData (InternalTaskID, InternalJobSetID, InternalJobID, DisplayedTaskID, TaskDisplayOrder, TaskType, TaskSubType, OnceOnlyTask, TaskCreationTime, UserCreated, TaskLastServerUpdate, TaskPreRequisites, SignatureRequired, PhotoRequired, TaskAttributes) VALUES
 ('T1001-1', 'JS1001', 'J1001', '1', 1, 'JOBSTART', NULL, 'Y', datetime('now', 'start of day', '-1 day'), 'N', NULL, NULL, 'N', 'N', NULL),
 ('T1001-2', 'JS1001', 'J1001', '2', 2, 'CONFIRMLOC', NULL, 'Y', datetime('now', 'start of day', '-1 day'), 'N', NULL, NULL, 'N', 'N', NULL),
 ('T1001-3', 'JS1001', 'J1001', '3', 3, 'DELIVER', NULL, 'N', datetime('now', 'start of day', '-1 day'), 'N', NULL, NULL, 'N', 'N', NULL),
 ('T1001-4', 'JS1001', 'J1001', '4', 4, 'QUEST', NULL, 'Y', datetime('now', 'start of day', '-1 day'), 'N', NULL, NULL, 'N', 'N', NULL),
 ('T1001-5', 'JS1001', 'J1001', '5', 5, 'SIGN', NULL, 'Y', datetime('now', 'start of day', '-1 day'), 'N', NULL, NULL, 'Y', 'N', NULL),
 ('T1001-6', 'JS1001', 'J1001', '6', 6, 'PRINT', NULL, 'N', datetime('now', 'start of day', '-1 day'), 'N', NULL, NULL, 'N', 'N', NULL),
 ('T1002-1', 'JS1001', 'J1002', '1', 1, 'JOBSTART', NULL, 'Y', datetime('now', 'start of day', '-1 day'), 'N', NULL, NULL, 'N', 'N', NULL),
 ('T1002-2', 'JS1001', 'J1002', '2', 2, 'COLLECT', NULL, 'N', datetime('now', 'start of day', '-1 day'), 'N', NULL, NULL, 'N', 'N', NULL),
 ('T1002-3', 'JS1001', 'J1002', '3', 3, 'SIGN', NULL, 'Y', datetime('now', 'start of day', '-1 day'), 'N', NULL, NULL, 'Y', 'N', NULL),
 ('T1002-4', 'JS1001', 'J1002', '4', 4, 'STATUS', NULL, 'N', datetime('now', 'start of day', '-1 day'), 'N', NULL, NULL, 'N', 'N', NULL),
 ('T1003-1', 'JS1001', 'J1003', '1', 1, 'SCANVEH', NULL, 'Y', datetime('now', 'start of day', '-1 day'), 'N', NULL, NULL, 'N', 'N', NULL),
 ('T1003-2', 'JS1001', 'J1003', '2', 2, 'UNLOAD', NULL, 'N', datetime('now', 'start of day', '-1 day'), 'N', NULL, NULL, 'N', 'N', NULL),
 ('T1003-3', 'JS1001', 'J1003', '3', 3, 'UNLOADUND', NULL, 'N', datetime('now', 'start of day', '-1 day'), 'N', NULL, NULL, 'N', 'N', NULL),
 ('T1003-4', 'JS1001', 'J1003', '4', 4, 'STATUS', NULL, 'N', datetime('now', 'start of day', '-1 day'), 'N', NULL, NULL, 'N', 'N', NULL),
 ('T1101-1', 'JS1002', 'J1101', '1', 1, 'JOBSTART', NULL, 'Y', datetime('now', 'start of day'), 'N', NULL, NULL, 'N', 'N', NULL),
 ('T1101-2', 'JS1002', 'J1101', '2', 2, 'DELIVER', NULL, 'N', datetime('now', 'start of day'), 'N', NULL, NULL, 'N', 'N', NULL),
 ('T2001-1', 'JS2001', 'J2001', '1', 1, 'DELIVER', NULL, 'N', datetime('now', 'start of day'), 'N', NULL, NULL, 'N', 'N', NULL);

-- the tasks of the jobs to accept, and the run notes opened from a task of the return to depot (menu shortcut task)
INSERT INTO M_TaskData (InternalTaskID, InternalJobSetID, InternalJobID, DisplayedTaskID, TaskDisplayOrder, TaskType, TaskSubType, OnceOnlyTask, TaskCreationTime, UserCreated, TaskLastServerUpdate, TaskPreRequisites, SignatureRequired, PhotoRequired, TaskAttributes) VALUES
 ('T26000-1', 'JS1001', 'J26000', '1', 1, 'JOBSTART', NULL, 'Y', datetime('now', 'start of day'), 'N', NULL, NULL, 'N', 'N', NULL),
 ('T26001-1', 'JS1001', 'J26001', '1', 1, 'JOBSTART', NULL, 'Y', datetime('now', 'start of day'), 'N', NULL, NULL, 'N', 'N', NULL),
 ('T1003-5', 'JS1001', 'J1003', '5', 5, 'RUNNOTES', NULL, 'N', datetime('now', 'start of day', '-1 day'), 'N', NULL, NULL, 'N', 'N', NULL);

INSERT INTO M_ItemData (InternalItemID, InternalTaskID, InternalJobSetID, ItemID, ItemIDMatchMode, PrimaryIdentifierType, ItemCreationTime, UserCreated, DisplayedItemID, SecondaryItemID, ItemType, SignatureRequired, PhotoRequired, ItemAttributes, ExpectedQuantity, ItemLevelDataCapture, SecondaryIdentifierType, Deleted) VALUES
 ('I1001-1', 'T1001-3', 'JS1001', 'PCL10011', 'S', 'BARCODE', datetime('now', 'start of day', '-1 day'), 'N', 'PCL10011', NULL, 'PARCEL', 'N', 'N', NULL, 1, NULL, NULL, 'N'),
 ('I1001-2', 'T1001-3', 'JS1001', 'PCL10012', 'S', 'BARCODE', datetime('now', 'start of day', '-1 day'), 'N', 'PCL10012', NULL, 'PARCEL', 'N', 'N', NULL, 1, NULL, NULL, 'N'),
 ('I1002-1', 'T1002-2', 'JS1001', 'PCL10021', 'S', 'BARCODE', datetime('now', 'start of day', '-1 day'), 'N', 'PCL10021', NULL, 'PARCEL', 'N', 'N', NULL, 1, NULL, NULL, 'N'),
 ('I1003-1', 'T1003-2', 'JS1001', 'PAL10031', 'N', 'BARCODE', datetime('now', 'start of day', '-1 day'), 'N', 'Empty pallets', NULL, 'PALLET', 'N', 'N', NULL, 4, NULL, NULL, 'N'),
 ('I1101-1', 'T1101-2', 'JS1002', 'PCL11011', 'S', 'BARCODE', datetime('now', 'start of day'), 'N', 'PCL11011', NULL, 'PARCEL', 'N', 'N', NULL, 1, NULL, NULL, 'N'),
 ('I2001-1', 'T2001-1', 'JS2001', 'PCL20011', 'S', 'BARCODE', datetime('now', 'start of day'), 'N', 'PCL20011', NULL, 'PARCEL', 'N', 'N', NULL, 1, NULL, NULL, 'N');

-- the updatable side of the job sets (the devices write these back)
INSERT INTO U_JobSetData (InternalJobSetID, CurrentCapturedRecordID, Status, Updated)
 SELECT InternalJobSetID, NULL, 'PD', 'N' FROM M_JobSetData;
INSERT INTO U_JobData (InternalJobID, InternalJobSetID, JobAcceptAnswer, JobStarted, JobCompleted, Updated)
 SELECT InternalJobID, InternalJobSetID, NULL, 'N', 'N', 'N' FROM M_JobData;
INSERT INTO U_TaskData (InternalTaskID, InternalJobSetID, CurrentCapturedRecordID, Updated)
 SELECT InternalTaskID, InternalJobSetID, NULL, 'N' FROM M_TaskData;
INSERT INTO U_ItemData (InternalItemID, InternalJobSetID, CurrentCapturedRecordID, Updated)
 SELECT InternalItemID, InternalJobSetID, NULL, 'N' FROM M_ItemData;

-- ---- messages and phone numbers (an empty target column means: for everyone)

INSERT INTO M_Messages (MessageID, Sender, MessageDate, MessageTitle, MessageText, InternalJobSetID, OperatingSiteID, UserID, SerialNo, Deleted, MessageAttributes, ReceiptRequired, CreationDate) VALUES
 ('MSG1', 'Traffic office', datetime('now', 'start of day', '+7 hours'), 'Depot hours', 'The North Depot gate closes at 18:00 today.', NULL, 'DEPOT1', NULL, NULL, 'N', NULL, 'N', datetime('now', 'start of day', '+7 hours')),
 ('MSG2', 'Traffic office', datetime('now', 'start of day', '+7 hours'), 'Van service', 'Please leave VEH1 at bay 2 for its service after your run.', NULL, 'DEPOT1', 'DRV1', NULL, 'N', NULL, 'Y', datetime('now', 'start of day', '+7 hours')),
 ('MSG3', 'Traffic office', datetime('now', 'start of day', '+7 hours'), 'RUN1 note', 'Acme Supplies asks for deliveries at the rear entrance.', 'JS1001', 'DEPOT1', NULL, NULL, 'N', NULL, 'N', datetime('now', 'start of day', '+7 hours')),
 ('MSG4', 'Traffic office', datetime('now', 'start of day', '+7 hours'), 'South depot', 'Bristol depot message.', NULL, 'DEPOT2', NULL, NULL, 'N', NULL, 'N', datetime('now', 'start of day', '+7 hours'));

INSERT INTO M_PhoneNumbers (PhoneNumberID, PhoneNumber, Description, InternalJobSetID, OperatingSiteID, InternalJobID, UserID, EmergencyNumber, PhoneNumberAttributes) VALUES
 (1, '0113 496 0000', 'North Depot traffic office', NULL, 'DEPOT1', NULL, NULL, 0, NULL),
 (2, '999', 'Emergency services', NULL, NULL, NULL, NULL, 1, NULL),
 (3, '0113 496 0123', 'Acme Supplies (Jane Smith)', 'JS1001', 'DEPOT1', 'J1001', NULL, 0, NULL),
 (4, '0113 496 0456', 'Beta Retail (Bob Brown)', 'JS1001', 'DEPOT1', 'J1002', NULL, 0, NULL),
 (5, '0117 496 0999', 'South Depot traffic office', NULL, 'DEPOT2', NULL, NULL, 0, NULL),
 (6, '0113 496 0999', 'North Depot duty manager (man down)', NULL, 'DEPOT1', NULL, NULL, 0, '<Attributes><ManDown>true</ManDown></Attributes>');

-- ---- screen texts the program reads without a default (S_Language: form, element, text)
INSERT INTO S_Language (AutoID, LanguageID, MinAppVer, ControlType, FormName, ControlName, ControlElement, ElementName, Text) VALUES
 (1, 'en-GB', '0.0', 'Text', 'AdditionalDataForm', 'HelpText', NULL, 'HelpText', '/bENT/b continue'),
 (2, 'en-GB', '0.0', 'Text', 'AdditionalTaskInfo', 'HelpText', NULL, 'HelpText', '/bENT/b continue'),
 (3, 'en-GB', '0.0', 'Text', 'ConfirmTrailer', 'InvalidTrailerWarning', NULL, 'InvalidTrailerWarning', 'The trailer ID is not valid.'),
 (4, 'en-GB', '0.0', 'Text', 'DisputedReason', 'CategoryListHelpText', NULL, 'CategoryListHelpText', 'Select the category of the dispute'),
 (5, 'en-GB', '0.0', 'Text', 'DisputedReason', 'CategoryTitle', NULL, 'CategoryTitle', 'Select Category'),
 (6, 'en-GB', '0.0', 'Text', 'DisputedReason', 'ScreenTitle', NULL, 'ScreenTitle', 'Disputed'),
 (7, 'en-GB', '0.0', 'Text', 'DisputedReason', 'StatusListHelpText', NULL, 'StatusListHelpText', 'Select the reason for the dispute'),
 (8, 'en-GB', '0.0', 'Text', 'DisputedReason', 'StatusTitle', NULL, 'StatusTitle', 'Select Reason'),
 (9, 'en-GB', '0.0', 'Text', 'DropTrailer', 'TrailerNotConfirmed', NULL, 'TrailerNotConfirmed', 'Please confirm the trailer has been dropped off.'),
 (10, 'en-GB', '0.0', 'Text', 'ETAUpdate', 'ETAInThePast', NULL, 'ETAInThePast', 'The ETA cannot be in the past.'),
 (11, 'en-GB', '0.0', 'Text', 'ETAUpdate', 'HelpText', NULL, 'HelpText', '/bENT/b confirm'),
 (12, 'en-GB', '0.0', 'Text', 'ETAUpdate', 'InvalidTime', NULL, 'InvalidTime', 'An invalid time has been entered'),
 (13, 'en-GB', '0.0', 'Text', 'ETAUpdate', 'Today', NULL, 'Today', 'Today'),
 (14, 'en-GB', '0.0', 'Text', 'ETAUpdate', 'Tomorrow', NULL, 'Tomorrow', 'Tomorrow'),
 (15, 'en-GB', '0.0', 'Text', 'ETAUpdate', 'UpDownText', NULL, 'UpDownText', 'Up/Down to change'),
 (16, 'en-GB', '0.0', 'Text', 'StartEndAccident', 'EnterEndTime', NULL, 'EnterEndTime', 'Enter end time'),
 (17, 'en-GB', '0.0', 'Text', 'StartEndAccident', 'InvalidEndTime', NULL, 'InvalidEndTime', 'You cannot set the end time later than the current time'),
 (18, 'en-GB', '0.0', 'Text', 'StartEndBreakdown', 'EnterEndTime', NULL, 'EnterEndTime', 'Enter end time'),
 (19, 'en-GB', '0.0', 'Text', 'StartEndBreakdown', 'InvalidEndTime', NULL, 'InvalidEndTime', 'You cannot set the end time later than the current time'),
 (20, 'en-GB', '0.0', 'Text', 'StartEndMaintenance', 'EnterEndTime', NULL, 'EnterEndTime', 'Enter end time'),
 (21, 'en-GB', '0.0', 'Text', 'StartEndMaintenance', 'InvalidEndTime', NULL, 'InvalidEndTime', 'You cannot set the end time later than the current time'),
 (22, 'en-GB', '0.0', 'Text', 'EnterCommentForm', 'menuSkip', NULL, 'menuSkip', 'Skip'),
 (23, 'en-GB', '0.0', 'Text', 'FailWholeJobReasonProcess', 'CategoryListHelpText', NULL, 'CategoryListHelpText', 'Select the outcome of the job'),
 (24, 'en-GB', '0.0', 'Text', 'FailWholeJobReasonProcess', 'CategoryTitle', NULL, 'CategoryTitle', 'Select Category'),
 (25, 'en-GB', '0.0', 'Text', 'FailWholeJobReasonProcess', 'ScreenTitle', NULL, 'ScreenTitle', 'Fail Job'),
 (26, 'en-GB', '0.0', 'Text', 'FailWholeJobReasonProcess', 'StatusListHelpText', NULL, 'StatusListHelpText', 'Select the reason'),
 (27, 'en-GB', '0.0', 'Text', 'FailWholeJobReasonProcess', 'StatusTitle', NULL, 'StatusTitle', 'Select Reason'),
 (28, 'en-GB', '0.0', 'Text', 'FailWholeTaskReasonProcess', 'CategoryListHelpText', NULL, 'CategoryListHelpText', 'Select the outcome of the task'),
 (29, 'en-GB', '0.0', 'Text', 'FailWholeTaskReasonProcess', 'CategoryTitle', NULL, 'CategoryTitle', 'Select Category'),
 (30, 'en-GB', '0.0', 'Text', 'FailWholeTaskReasonProcess', 'ScreenTitle', NULL, 'ScreenTitle', 'Fail Task'),
 (31, 'en-GB', '0.0', 'Text', 'FailWholeTaskReasonProcess', 'StatusListHelpText', NULL, 'StatusListHelpText', 'Select the reason'),
 (32, 'en-GB', '0.0', 'Text', 'FailWholeTaskReasonProcess', 'StatusTitle', NULL, 'StatusTitle', 'Select Reason'),
 (33, 'en-GB', '0.0', 'Text', 'FuelTakenMenuItem', 'SubTitle_LastRefuelled', NULL, 'SubTitle_LastRefuelled', 'Last refuelled {0}'),
 (34, 'en-GB', '0.0', 'Text', 'FuelTakenMenuItem', 'SubTitle_Today', NULL, 'SubTitle_Today', 'Today'),
 (35, 'en-GB', '0.0', 'Text', 'FuelTakenMenuItem', 'Title', NULL, 'Title', 'Fuel Taken'),
 (36, 'en-GB', '0.0', 'Text', 'HookUpTrailer', 'InvalidTrailerWarning', NULL, 'InvalidTrailerWarning', 'The trailer ID is not valid.'),
 (37, 'en-GB', '0.0', 'Text', 'HookUpTrailer', 'SyncTrailers', NULL, 'SyncTrailers', 'Sync trailers'),
 (38, 'en-GB', '0.0', 'Text', 'HookUpTrailerMenuItem', 'SubTitle_CurrentTrailer', NULL, 'SubTitle_CurrentTrailer', 'Trailer {0}'),
 (39, 'en-GB', '0.0', 'Text', 'HookUpTrailerMenuItem', 'SubTitle_ScheduledTrailer', NULL, 'SubTitle_ScheduledTrailer', 'Scheduled trailer {0}'),
 (40, 'en-GB', '0.0', 'Text', 'HookUpTrailerMenuItem', 'Title_DropTrailer', NULL, 'Title_DropTrailer', 'Drop trailer'),
 (41, 'en-GB', '0.0', 'Text', 'HookUpTrailerMenuItem', 'Title_HookUpTrailer', NULL, 'Title_HookUpTrailer', 'Hook up trailer'),
 (42, 'en-GB', '0.0', 'Text', 'GLOBAL', 'BackKeyDisplay.Default', NULL, 'BackKeyDisplay.Default', 'Back'),
 (43, 'en-GB', '0.0', 'Text', 'IH_CallAutoSecondStatusProcess', 'CategoryHelpText', NULL, 'CategoryHelpText', 'Status of the items not entered'),
 (44, 'en-GB', '0.0', 'Text', 'IH_CallAutoSecondStatusProcess', 'CategoryTitle', NULL, 'CategoryTitle', 'Select Status'),
 (45, 'en-GB', '0.0', 'Text', 'IH_CallAutoSecondStatusProcess', 'ScreenTitle', NULL, 'ScreenTitle', '{0} of {1} Entered'),
 (46, 'en-GB', '0.0', 'Text', 'IH_CallAutoSecondStatusProcess', 'StatusHelpText', NULL, 'StatusHelpText', 'Status of the items not entered'),
 (47, 'en-GB', '0.0', 'Text', 'IH_CallAutoSecondStatusProcess', 'StatusTitle', NULL, 'StatusTitle', 'Select Status'),
 (48, 'en-GB', '0.0', 'Text', 'IH_SetupAdditItemCmt', 'CommentInstruction', NULL, 'CommentInstruction', 'Why is this item being added?'),
 (49, 'en-GB', '0.0', 'Text', 'IH_SetupAdditItemCmt', 'CommentTitle', NULL, 'CommentTitle', 'Item not expected'),
 (50, 'en-GB', '0.0', 'Text', 'IH_SetupAdditItemCmt', 'ErrorMessage', NULL, 'ErrorMessage', 'Please enter a comment.'),
 (51, 'en-GB', '0.0', 'Text', 'IH_SetupAdditItemCmt', 'ScreenTitle', NULL, 'ScreenTitle', 'Additional Item'),
 (52, 'en-GB', '0.0', 'Text', 'IH_SetupEndPhotoCapture', 'EndInstructions', NULL, 'EndInstructions', 'Photos for {0}'),
 (53, 'en-GB', '0.0', 'Text', 'IH_SetupEndPhotoCapture', 'InstructionsPhotoMandatory', NULL, 'InstructionsPhotoMandatory', 'Please take a photo.'),
 (54, 'en-GB', '0.0', 'Text', 'IH_SetupEndPhotoCapture', 'InstructionsPhotoOptional', NULL, 'InstructionsPhotoOptional', 'You may take a photo.'),
 (55, 'en-GB', '0.0', 'Text', 'IH_SetupEndPhotoCapture', 'MandatoryWarnText', NULL, 'MandatoryWarnText', 'A photo is needed for {0}.'),
 (56, 'en-GB', '0.0', 'Text', 'IH_SetupEndStatusCmt', 'CommentInstructionMandatory', NULL, 'CommentInstructionMandatory', 'Please comment on {0}.'),
 (57, 'en-GB', '0.0', 'Text', 'IH_SetupEndStatusCmt', 'CommentInstructionOptional', NULL, 'CommentInstructionOptional', 'You may comment on {0}.'),
 (58, 'en-GB', '0.0', 'Text', 'IH_SetupEndStatusCmt', 'CommentTitle', NULL, 'CommentTitle', 'Comment'),
 (59, 'en-GB', '0.0', 'Text', 'IH_SetupEndStatusCmt', 'ErrorMessage', NULL, 'ErrorMessage', 'Please enter a comment.'),
 (60, 'en-GB', '0.0', 'Text', 'IH_SetupEndStatusCmt', 'ScreenTitle', NULL, 'ScreenTitle', 'Comment'),
 (61, 'en-GB', '0.0', 'Text', 'IH_SetupPhotoCapture', 'InstructionsPhotoMandatory', NULL, 'InstructionsPhotoMandatory', 'Please take a photo.'),
 (62, 'en-GB', '0.0', 'Text', 'IH_SetupPhotoCapture', 'InstructionsPhotoOptional', NULL, 'InstructionsPhotoOptional', 'You may take a photo.'),
 (63, 'en-GB', '0.0', 'Text', 'IH_SetupPhotoCapture', 'MandatoryWarnText', NULL, 'MandatoryWarnText', 'A photo is needed for {0}.'),
 (64, 'en-GB', '0.0', 'Text', 'IH_SetupQtyExceededCmt', 'CommentInstruction', NULL, 'CommentInstruction', 'Why is the quantity higher?'),
 (65, 'en-GB', '0.0', 'Text', 'IH_SetupQtyExceededCmt', 'CommentTitle', NULL, 'CommentTitle', 'More than expected'),
 (66, 'en-GB', '0.0', 'Text', 'IH_SetupQtyExceededCmt', 'ErrorMessage', NULL, 'ErrorMessage', 'Please enter a comment.'),
 (67, 'en-GB', '0.0', 'Text', 'IH_SetupQtyExceededCmt', 'ScreenTitle', NULL, 'ScreenTitle', 'Quantity Exceeded'),
 (68, 'en-GB', '0.0', 'Text', 'IH_SetupSignatureCapture', 'DetailedTotal', NULL, 'DetailedTotal', '{0} {1}'),
 (69, 'en-GB', '0.0', 'Text', 'IH_SetupSignatureCapture', 'EmptyTotal', NULL, 'EmptyTotal', 'No items'),
 (70, 'en-GB', '0.0', 'Text', 'IH_SetupSignatureCapture', 'MandatoryNameError', NULL, 'MandatoryNameError', 'Please enter a name.'),
 (71, 'en-GB', '0.0', 'Text', 'IH_SetupSignatureCapture', 'MandatorySignatureError', NULL, 'MandatorySignatureError', 'Please capture a signature.'),
 (72, 'en-GB', '0.0', 'Text', 'IH_SetupSignatureCapture', 'NameScreenTitle_EndCapture', NULL, 'NameScreenTitle_EndCapture', 'Signatory Name'),
 (73, 'en-GB', '0.0', 'Text', 'IH_SetupSignatureCapture', 'NameScreenTitle_NormalCapture', NULL, 'NameScreenTitle_NormalCapture', 'Signatory Name'),
 (74, 'en-GB', '0.0', 'Text', 'IH_SetupSignatureCapture', 'PostSignatureInstruction', NULL, 'PostSignatureInstruction', 'Signature captured'),
 (75, 'en-GB', '0.0', 'Text', 'IH_SetupSignatureCapture', 'SignatureInstruction', NULL, 'SignatureInstruction', 'Please sign below'),
 (76, 'en-GB', '0.0', 'Text', 'IH_SetupSignatureCapture', 'SignatureMandatoryInstruction', NULL, 'SignatureMandatoryInstruction', 'A signature is needed for:'),
 (77, 'en-GB', '0.0', 'Text', 'IH_SetupSignatureCapture', 'SignatureOptionalInstruction', NULL, 'SignatureOptionalInstruction', 'A signature may be given for:'),
 (78, 'en-GB', '0.0', 'Text', 'IH_SetupSignatureCapture', 'SignatureScreenTitle_EndCapture', NULL, 'SignatureScreenTitle_EndCapture', 'Signature'),
 (79, 'en-GB', '0.0', 'Text', 'IH_SetupSignatureCapture', 'SignatureScreenTitle_NormalCapture', NULL, 'SignatureScreenTitle_NormalCapture', 'Item Signature'),
 (80, 'en-GB', '0.0', 'Text', 'IH_SetupStatusCmt', 'CommentInstructionMandatory', NULL, 'CommentInstructionMandatory', 'Please enter a comment.'),
 (81, 'en-GB', '0.0', 'Text', 'IH_SetupStatusCmt', 'CommentInstructionOptional', NULL, 'CommentInstructionOptional', 'You may enter a comment.'),
 (82, 'en-GB', '0.0', 'Text', 'IH_SetupStatusCmt', 'ErrorMessage', NULL, 'ErrorMessage', 'Please enter a comment.'),
 (83, 'en-GB', '0.0', 'Text', 'IH_SetupStatusCmt', 'ScreenTitle', NULL, 'ScreenTitle', 'Comment'),
 (84, 'en-GB', '0.0', 'Text', 'ImageCaptureForm', 'LeftRightText', NULL, 'LeftRightText', 'photo'),
 (85, 'en-GB', '0.0', 'Text', 'ItemHandlingProcess', 'ItemHandlingTitle', NULL, 'ItemHandlingTitle', 'Handle Items'),
 (86, 'en-GB', '0.0', 'Text', 'ItemHandlingProcess', 'StatusTitle', NULL, 'StatusTitle', 'Select Status'),
 (87, 'en-GB', '0.0', 'Text', 'JobList', 'JobListFilterAlertJobs', NULL, 'JobListFilterAlertJobs', 'Alert Jobs'),
 (88, 'en-GB', '0.0', 'Text', 'JobList', 'JobListFilterNewJobs', NULL, 'JobListFilterNewJobs', 'New Jobs'),
 (89, 'en-GB', '0.0', 'Text', 'JobList', 'JobListFilterOverdueJobs', NULL, 'JobListFilterOverdueJobs', 'Overdue Jobs'),
 (90, 'en-GB', '0.0', 'Text', 'JobList', 'JobListNoData', NULL, 'JobListNoData', 'No jobs'),
 (91, 'en-GB', '0.0', 'Text', 'JobList', 'NoMessages', NULL, 'NoMessages', 'There are no messages.'),
 (92, 'en-GB', '0.0', 'Text', 'JobList', 'SelectJob', NULL, 'SelectJob', 'Select a job'),
 (93, 'en-GB', '0.0', 'Text', 'JobList', 'UpDownText', NULL, 'UpDownText', 'move'),
 (94, 'en-GB', '0.0', 'Text', 'JobModification', 'ScreenHeader', NULL, 'ScreenHeader', 'Move Job'),
 (95, 'en-GB', '0.0', 'Text', 'JobListSearchForm', 'AddressSearchLabel', NULL, 'AddressSearchLabel', 'Address'),
 (96, 'en-GB', '0.0', 'Text', 'JobListSearchForm', 'ItemSearchLabel', NULL, 'ItemSearchLabel', 'Item'),
 (97, 'en-GB', '0.0', 'Text', 'JobListSearchForm', 'ScreenHeaderAddressSearch', NULL, 'ScreenHeaderAddressSearch', 'Search by address'),
 (98, 'en-GB', '0.0', 'Text', 'JobListSearchForm', 'ScreenHeaderItemSearch', NULL, 'ScreenHeaderItemSearch', 'Search by item'),
 (99, 'en-GB', '0.0', 'Text', 'JobListSearchForm', 'menuClear', NULL, 'menuClear', 'Clear'),
 (100, 'en-GB', '0.0', 'Text', 'JobListSearchForm', 'menuSelect', NULL, 'menuSelect', 'Select'),
 (101, 'en-GB', '0.0', 'Text', 'JobSetSelectionStrategyBase', 'Today', NULL, 'Today', 'Today'),
 (102, 'en-GB', '0.0', 'Text', 'JobSetSelectionStrategyBase', 'Tomorrow', NULL, 'Tomorrow', 'Tomorrow'),
 (103, 'en-GB', '0.0', 'Text', 'JobSetSelectionStrategyBase', 'Yesterday', NULL, 'Yesterday', 'Yesterday'),
 (104, 'en-GB', '0.0', 'Text', 'RunActivitiesMenuItem', 'SubTitle_AlertDual', NULL, 'SubTitle_AlertDual', '{0} alerts'),
 (105, 'en-GB', '0.0', 'Text', 'RunActivitiesMenuItem', 'SubTitle_AlertNullar', NULL, 'SubTitle_AlertNullar', 'No alerts'),
 (106, 'en-GB', '0.0', 'Text', 'RunActivitiesMenuItem', 'SubTitle_AlertPaucal', NULL, 'SubTitle_AlertPaucal', '{0} alerts'),
 (107, 'en-GB', '0.0', 'Text', 'RunActivitiesMenuItem', 'SubTitle_AlertPlural', NULL, 'SubTitle_AlertPlural', '{0} alerts'),
 (108, 'en-GB', '0.0', 'Text', 'RunActivitiesMenuItem', 'SubTitle_AlertSingular', NULL, 'SubTitle_AlertSingular', '{0} alert'),
 (109, 'en-GB', '0.0', 'Text', 'RunActivitiesMenuItem', 'SubTitle_NewJobs', NULL, 'SubTitle_NewJobs', '{0} new jobs'),
 (110, 'en-GB', '0.0', 'Text', 'RunActivitiesMenuItem', 'SubTitle_NoJobsAvailable', NULL, 'SubTitle_NoJobsAvailable', 'No Jobs Available'),
 (111, 'en-GB', '0.0', 'Text', 'RunActivitiesMenuItem', 'SubTitle_TodoJobs', NULL, 'SubTitle_TodoJobs', '{0} jobs to do'),
 (112, 'en-GB', '0.0', 'Text', 'JobSummary', 'AdditionalInfoHeader', NULL, 'AdditionalInfoHeader', 'Additional Info'),
 (113, 'en-GB', '0.0', 'Text', 'JobSummary', 'HelpText', NULL, 'HelpText', '/bENT/b continue'),
 (114, 'en-GB', '0.0', 'Text', 'JobSummary', 'JobStatusRequired', NULL, 'JobStatusRequired', 'Please complete the job''s tasks before leaving it.'),
 (115, 'en-GB', '0.0', 'Text', 'JobSummary', 'PauseJobCheck', NULL, 'PauseJobCheck', 'Have you finished this job?'),
 (116, 'en-GB', '0.0', 'Text', 'JobSummary', 'menuAccept', NULL, 'menuAccept', 'Accept'),
 (117, 'en-GB', '0.0', 'Text', 'JobSummary', 'menuArrived', NULL, 'menuArrived', 'Arrived'),
 (118, 'en-GB', '0.0', 'Text', 'JobSummary', 'menuContinue', NULL, 'menuContinue', 'Continue'),
 (119, 'en-GB', '0.0', 'Text', 'JobSummary', 'menuDeclined', NULL, 'menuDeclined', 'Declined'),
 (120, 'en-GB', '0.0', 'Text', 'JobSummary', 'menuDone', NULL, 'menuDone', 'Done'),
 (121, 'en-GB', '0.0', 'Text', 'JobSummary', 'menuETAUpdate', NULL, 'menuETAUpdate', 'ETA update'),
 (122, 'en-GB', '0.0', 'Text', 'JobSummary', 'menuPending', NULL, 'menuPending', 'Pending'),
 (123, 'en-GB', '0.0', 'Text', 'JobSummary', 'menuReject', NULL, 'menuReject', 'Reject'),
 (124, 'en-GB', '0.0', 'Text', 'JobSummary', 'menuResume', NULL, 'menuResume', 'Resume'),
 (125, 'en-GB', '0.0', 'Text', 'JobSummary', 'menuRetry', NULL, 'menuRetry', 'Retry'),
 (126, 'en-GB', '0.0', 'Text', 'JobSummary', 'menuReview', NULL, 'menuReview', 'Review'),
 (127, 'en-GB', '0.0', 'Text', 'JobSummary', 'menuSend', NULL, 'menuSend', 'Send'),
 (128, 'en-GB', '0.0', 'Text', 'JobSummary', 'menuStart', NULL, 'menuStart', 'Start'),
 (129, 'en-GB', '0.0', 'Text', 'JobSummaryForm', 'LeftRightText', NULL, 'LeftRightText', 'view'),
 (130, 'en-GB', '0.0', 'Text', 'ListItem', 'FormHelpFooter', NULL, 'FormHelpFooter', 'End of help'),
 (131, 'en-GB', '0.0', 'Text', 'LoadCheckMenuItem', 'SubTitle_CheckedAt', NULL, 'SubTitle_CheckedAt', 'Checked {0}'),
 (132, 'en-GB', '0.0', 'Text', 'LoadCheckMenuItem', 'SubTitle_Uncheckable', NULL, 'SubTitle_Uncheckable', 'Uncheckable'),
 (133, 'en-GB', '0.0', 'Text', 'LoadCheckMenuItem', 'SubTitle_Unchecked', NULL, 'SubTitle_Unchecked', 'Unchecked'),
 (134, 'en-GB', '0.0', 'Text', 'LoadCheckMenuItem', 'Title', NULL, 'Title', 'Load Check'),
 (135, 'en-GB', '0.0', 'Text', 'LoadCheckStartup', 'CategoryTitle', NULL, 'CategoryTitle', 'Select Status'),
 (136, 'en-GB', '0.0', 'Text', 'LoadCheckStartup', 'ScreenTitle', NULL, 'ScreenTitle', 'Load Check'),
 (137, 'en-GB', '0.0', 'Text', 'LoadCheckStartup', 'StatusTitle', NULL, 'StatusTitle', 'Select Status'),
 (138, 'en-GB', '0.0', 'Text', 'LogOnOffProcess', 'UpgradeAvailableHeader', NULL, 'UpgradeAvailableHeader', 'Upgrade Available'),
 (139, 'en-GB', '0.0', 'Text', 'LogOnOffProcess', 'UpgradeAvailableMessage', NULL, 'UpgradeAvailableMessage', 'A new version of the program is available. Install it now?'),
 (140, 'en-GB', '0.0', 'Text', 'MessagingForm', 'HelpText', NULL, 'HelpText', '/bENT/b done'),
 (141, 'en-GB', '0.0', 'Text', 'MessagingForm', 'LeftRightText', NULL, 'LeftRightText', 'message'),
 (142, 'en-GB', '0.0', 'Text', 'MoveJobModification', 'Confirm', NULL, 'Confirm', 'Confirm'),
 (143, 'en-GB', '0.0', 'Text', 'MoveJobModification', 'UpDownText', NULL, 'UpDownText', 'move'),
 (144, 'en-GB', '0.0', 'Text', 'NameEntryForm', 'DefaultDriverName', NULL, 'DefaultDriverName', 'Driver'),
 (145, 'en-GB', '0.0', 'Text', 'NameEntryForm', 'EnterNameHelpText', NULL, 'EnterNameHelpText', '/bENT/b continue'),
 (146, 'en-GB', '0.0', 'Text', 'NameEntryForm', 'EnterOrSelectNameHelpText', NULL, 'EnterOrSelectNameHelpText', '/bENT/b continue'),
 (147, 'en-GB', '0.0', 'Text', 'NameEntryForm', 'SkipNamePrompt', NULL, 'SkipNamePrompt', 'Continue without a name?'),
 (148, 'en-GB', '0.0', 'Text', 'NewVehicle', 'InvalidVehicleWarning', NULL, 'InvalidVehicleWarning', 'The vehicle ID is not valid.'),
 (149, 'en-GB', '0.0', 'Text', 'NewVehicle', 'SyncVehicles', NULL, 'SyncVehicles', 'Sync vehicles'),
 (150, 'en-GB', '0.0', 'Text', 'NewVehicleMenuItem', 'Title', NULL, 'Title', 'New Vehicle'),
 (151, 'en-GB', '0.0', 'Text', 'PhotoQuestion', 'MandatoryWarnText', NULL, 'MandatoryWarnText', 'A photo is needed.'),
 (152, 'en-GB', '0.0', 'Text', 'PhotoQuestion', 'PhotoTaken', NULL, 'PhotoTaken', 'Photo taken'),
 (153, 'en-GB', '0.0', 'Text', 'PhotoQuestion', 'ReplacePhotos', NULL, 'ReplacePhotos', 'Replace photos'),
 (154, 'en-GB', '0.0', 'Text', 'PhotoQuestion', 'TakePhotos', NULL, 'TakePhotos', 'Take photos'),
 (155, 'en-GB', '0.0', 'Text', 'StandardPrintProcess', 'ScreenTitle', NULL, 'ScreenTitle', 'Print Receipt'),
 (156, 'en-GB', '0.0', 'Text', 'QuestionnaireForm', 'AnswerAllQuestionsPrompt', NULL, 'AnswerAllQuestionsPrompt', 'Please answer all the questions.'),
 (157, 'en-GB', '0.0', 'Text', 'RejectJobForm', 'HelpText', NULL, 'HelpText', 'Press Reject to reject the job'),
 (158, 'en-GB', '0.0', 'Text', 'ReviewVehicleChecksMenuItem', 'SubTitle_NotChecked', NULL, 'SubTitle_NotChecked', 'Not checked'),
 (159, 'en-GB', '0.0', 'Text', 'ReviewVehicleChecksMenuItem', 'SubTitle_Today', NULL, 'SubTitle_Today', 'Today'),
 (160, 'en-GB', '0.0', 'Text', 'ReviewVehicleChecksMenuItem', 'SubTitle_VehicleChecked', NULL, 'SubTitle_VehicleChecked', 'Checked {0}'),
 (161, 'en-GB', '0.0', 'Text', 'ReviewVehicleChecksMenuItem', 'Title', NULL, 'Title', 'Review Vehicle Checks'),
 (162, 'en-GB', '0.0', 'Text', 'RunActivitiesMenu', 'MenuTitle', NULL, 'MenuTitle', 'RUN ACTIVITIES'),
 (163, 'en-GB', '0.0', 'Text', 'RunNotesProcess', 'AdditionalInformationHeader', NULL, 'AdditionalInformationHeader', 'Run Notes'),
 (164, 'en-GB', '0.0', 'Text', 'ScanVehicle', 'Continue', NULL, 'Continue', 'Continue'),
 (165, 'en-GB', '0.0', 'Text', 'ScanVehicle', 'NoVehicle', NULL, 'NoVehicle', 'No vehicle'),
 (166, 'en-GB', '0.0', 'Text', 'ScanVehicle', 'ScanVehicle', NULL, 'ScanVehicle', 'Scan vehicle'),
 (167, 'en-GB', '0.0', 'Text', 'ScanVehicle', 'Summary', NULL, 'Summary', 'Vehicle {0}'),
 (168, 'en-GB', '0.0', 'Text', 'ScanVehicle', 'UnexpectedVehicleScanned', NULL, 'UnexpectedVehicleScanned', 'This is not the vehicle of this job.'),
 (169, 'en-GB', '0.0', 'Text', 'ScanVehicle', 'Vehicle', NULL, 'Vehicle', 'Vehicle'),
 (170, 'en-GB', '0.0', 'Text', 'SearchSelectedProcess', 'SearchDisabled', NULL, 'SearchDisabled', 'Searching is not enabled on this device.'),
 (171, 'en-GB', '0.0', 'Text', 'SelectionList', 'FilterText', NULL, 'FilterText', 'Filter:'),
 (172, 'en-GB', '0.0', 'Text', 'SetupCommentEntry', 'CommentInstructionMandatory', NULL, 'CommentInstructionMandatory', 'Please enter a comment.'),
 (173, 'en-GB', '0.0', 'Text', 'SetupCommentEntry', 'CommentInstructionOptional', NULL, 'CommentInstructionOptional', 'You may enter a comment.'),
 (174, 'en-GB', '0.0', 'Text', 'SetupCommentEntry', 'ErrorMessage', NULL, 'ErrorMessage', 'Please enter a comment.'),
 (175, 'en-GB', '0.0', 'Text', 'SetupCommentEntry', 'ScreenTitle', NULL, 'ScreenTitle', 'Comment'),
 (176, 'en-GB', '0.0', 'Text', 'SetupPhotoCapture', 'InstructionsPhotoMandatory', NULL, 'InstructionsPhotoMandatory', 'Please take a photo.'),
 (177, 'en-GB', '0.0', 'Text', 'SetupPhotoCapture', 'InstructionsPhotoOptional', NULL, 'InstructionsPhotoOptional', 'You may take a photo.'),
 (178, 'en-GB', '0.0', 'Text', 'SetupPhotoCapture', 'MandatoryWarnText', NULL, 'MandatoryWarnText', 'A photo is needed for {0}.'),
 (179, 'en-GB', '0.0', 'Text', 'SetupStatusCmt', 'CommentInstructionMandatory', NULL, 'CommentInstructionMandatory', 'Please enter a comment.'),
 (180, 'en-GB', '0.0', 'Text', 'SetupStatusCmt', 'CommentInstructionOptional', NULL, 'CommentInstructionOptional', 'You may enter a comment.'),
 (181, 'en-GB', '0.0', 'Text', 'SetupStatusCmt', 'ErrorMessage', NULL, 'ErrorMessage', 'Please enter a comment.'),
 (182, 'en-GB', '0.0', 'Text', 'SetupStatusCmt', 'ScreenTitle', NULL, 'ScreenTitle', 'Comment'),
 (183, 'en-GB', '0.0', 'Text', 'SetupTestPhotoCapture', 'Instructions', NULL, 'Instructions', 'Take a test photo.'),
 (184, 'en-GB', '0.0', 'Text', 'SetupTestPhotoCapture', 'MandatoryWarnText', NULL, 'MandatoryWarnText', 'A photo is needed.'),
 (185, 'en-GB', '0.0', 'Text', 'SignatureCaptureForm', 'CannotClearSignatureWarning', NULL, 'CannotClearSignatureWarning', 'The signature has been confirmed and cannot be cleared.'),
 (186, 'en-GB', '0.0', 'Text', 'SignatureCaptureForm', 'Disputed', NULL, 'Disputed', 'Disputed'),
 (187, 'en-GB', '0.0', 'Text', 'SignatureCaptureForm', 'HelpText', NULL, 'HelpText', '/bENT/b continue'),
 (188, 'en-GB', '0.0', 'Text', 'SignatureCaptureForm', 'SkipSignaturePrompt', NULL, 'SkipSignaturePrompt', 'Continue without a signature?'),
 (189, 'en-GB', '0.0', 'Text', 'SignatureCaptureForm', 'TapForDetails', NULL, 'TapForDetails', 'Tap for details'),
 (190, 'en-GB', '0.0', 'Text', 'SignatureCaptureForm', 'TapToSign', NULL, 'TapToSign', 'Tap to sign'),
 (191, 'en-GB', '0.0', 'Text', 'SignatureCaptureForm', 'menuNext', NULL, 'menuNext', 'Next'),
 (192, 'en-GB', '0.0', 'Text', 'SignatureCaptureProcess', 'SignedBy', NULL, 'SignedBy', 'Signed by {0}'),
 (193, 'en-GB', '0.0', 'Text', 'StandardVehicleStrategy', 'ConfirmAccidentHeaderTextFormat', NULL, 'ConfirmAccidentHeaderTextFormat', 'Accident'),
 (194, 'en-GB', '0.0', 'Text', 'StandardVehicleStrategy', 'ConfirmBreakDownHeaderTextFormat', NULL, 'ConfirmBreakDownHeaderTextFormat', 'Breakdown'),
 (195, 'en-GB', '0.0', 'Text', 'StandardVehicleStrategy', 'ConfirmMaintenanceHeaderTextFormat', NULL, 'ConfirmMaintenanceHeaderTextFormat', 'Maintenance'),
 (196, 'en-GB', '0.0', 'Text', 'StandardVehicleStrategy', 'HeaderTextFormat', NULL, 'HeaderTextFormat', 'Vehicle'),
 (197, 'en-GB', '0.0', 'Text', 'StandardVehicleStrategy', 'VehicleContextDescription', NULL, 'VehicleContextDescription', 'Vehicle {0}'),
 (198, 'en-GB', '0.0', 'Text', 'StartEndAccident', 'EnterStartTime', NULL, 'EnterStartTime', 'Enter start time'),
 (199, 'en-GB', '0.0', 'Text', 'StartEndAccident', 'InvalidStartTime', NULL, 'InvalidStartTime', 'You cannot set the start time later than the current time'),
 (200, 'en-GB', '0.0', 'Text', 'StartAccidentMenuItem', 'SubTitle_LastAccidentOccurred', NULL, 'SubTitle_LastAccidentOccurred', 'Last accident {0:d} {1}'),
 (201, 'en-GB', '0.0', 'Text', 'StartAccidentMenuItem', 'SubTitle_NoPreviousAccidents', NULL, 'SubTitle_NoPreviousAccidents', 'No previous accidents'),
 (202, 'en-GB', '0.0', 'Text', 'StartAccidentMenuItem', 'Title_EndAccident', NULL, 'Title_EndAccident', 'End accident'),
 (203, 'en-GB', '0.0', 'Text', 'StartAccidentMenuItem', 'Title_StartAccident', NULL, 'Title_StartAccident', 'Start accident'),
 (204, 'en-GB', '0.0', 'Text', 'StartEndBreakdown', 'EnterStartTime', NULL, 'EnterStartTime', 'Enter start time'),
 (205, 'en-GB', '0.0', 'Text', 'StartEndBreakdown', 'InvalidStartTime', NULL, 'InvalidStartTime', 'You cannot set the start time later than the current time'),
 (206, 'en-GB', '0.0', 'Text', 'StartBreakdownMenuItem', 'SubTitle_LastBreakdownOccurred', NULL, 'SubTitle_LastBreakdownOccurred', 'Last breakdown {0:d} {1}'),
 (207, 'en-GB', '0.0', 'Text', 'StartBreakdownMenuItem', 'SubTitle_NoPreviousBreakdowns', NULL, 'SubTitle_NoPreviousBreakdowns', 'No previous breakdowns'),
 (208, 'en-GB', '0.0', 'Text', 'StartBreakdownMenuItem', 'Title_EndBreakdown', NULL, 'Title_EndBreakdown', 'End breakdown'),
 (209, 'en-GB', '0.0', 'Text', 'StartBreakdownMenuItem', 'Title_StartBreakdown', NULL, 'Title_StartBreakdown', 'Start breakdown'),
 (210, 'en-GB', '0.0', 'Text', 'StartEndMaintenance', 'EnterStartTime', NULL, 'EnterStartTime', 'Enter start time'),
 (211, 'en-GB', '0.0', 'Text', 'StartEndMaintenance', 'InvalidStartTime', NULL, 'InvalidStartTime', 'You cannot set the start time later than the current time'),
 (212, 'en-GB', '0.0', 'Text', 'StartMaintenanceMenuItem', 'SubTitle_LastMaintainedAt', NULL, 'SubTitle_LastMaintainedAt', 'Last maintained {0:d} {1}'),
 (213, 'en-GB', '0.0', 'Text', 'StartMaintenanceMenuItem', 'SubTitle_NoMaintenanceHistory', NULL, 'SubTitle_NoMaintenanceHistory', 'No maintenance history'),
 (214, 'en-GB', '0.0', 'Text', 'StartMaintenanceMenuItem', 'Title_EndMaintenance', NULL, 'Title_EndMaintenance', 'End maintenance'),
 (215, 'en-GB', '0.0', 'Text', 'StartMaintenanceMenuItem', 'Title_StartMaintenance', NULL, 'Title_StartMaintenance', 'Start maintenance'),
 (216, 'en-GB', '0.0', 'Text', 'TaskData', 'Expected', NULL, 'Expected', 'Expected'),
 (217, 'en-GB', '0.0', 'Text', 'TaskData', 'NotStarted', NULL, 'NotStarted', 'Not started'),
 (218, 'en-GB', '0.0', 'Text', 'TaskListForm', 'HelpText', NULL, 'HelpText', '/bENT/b select'),
 (219, 'en-GB', '0.0', 'Text', 'TaskListForm', 'LeftRightText', NULL, 'LeftRightText', 'view'),
 (220, 'en-GB', '0.0', 'Text', 'TaskListForm', 'UpDownText', NULL, 'UpDownText', 'move'),
 (221, 'en-GB', '0.0', 'Text', 'TaskStartPrerequisites', 'RequiredTaskFormat', NULL, 'RequiredTaskFormat', 'the {0} task'),
 (222, 'en-GB', '0.0', 'Text', 'TaskStartPrerequisites', 'Task', NULL, 'Task', 'Task {0}'),
 (223, 'en-GB', '0.0', 'Text', 'TaskStartPrerequisites', 'ThisImpliesJobStarted', NULL, 'ThisImpliesJobStarted', 'the start of the job'),
 (224, 'en-GB', '0.0', 'Text', 'TaskStartPrerequisites', 'ThisPreviousTask', NULL, 'ThisPreviousTask', 'the previous task'),
 (225, 'en-GB', '0.0', 'Text', 'TrailerChecksMenuItem', 'SubTitle_NotChecked', NULL, 'SubTitle_NotChecked', 'Not checked'),
 (226, 'en-GB', '0.0', 'Text', 'TrailerChecksMenuItem', 'SubTitle_Today', NULL, 'SubTitle_Today', 'Today'),
 (227, 'en-GB', '0.0', 'Text', 'TrailerChecksMenuItem', 'SubTitle_TrailerChecked', NULL, 'SubTitle_TrailerChecked', 'Checked {0}'),
 (228, 'en-GB', '0.0', 'Text', 'TrailerChecksMenuItem', 'Title', NULL, 'Title', 'Trailer Checks'),
 (229, 'en-GB', '0.0', 'Text', 'TransferRequestForm', 'InvalidTime', NULL, 'InvalidTime', 'An invalid time has been entered'),
 (230, 'en-GB', '0.0', 'Text', 'UnloadStartup', 'CategoryTitle', NULL, 'CategoryTitle', 'Select Status'),
 (231, 'en-GB', '0.0', 'Text', 'UnloadStartup', 'ScreenTitle', NULL, 'ScreenTitle', 'Unload'),
 (232, 'en-GB', '0.0', 'Text', 'UnloadStartup', 'StatusTitle', NULL, 'StatusTitle', 'Select Status'),
 (233, 'en-GB', '0.0', 'Text', 'ValidateLocation', 'InvalidLocationScanned', NULL, 'InvalidLocationScanned', 'This is not the location of this job.'),
 (234, 'en-GB', '0.0', 'Text', 'VehicleActivitiesMenu', 'MenuTitle', NULL, 'MenuTitle', 'VEHICLE ACTIVITIES'),
 (235, 'en-GB', '0.0', 'Text', 'VehicleChecksMenuItem', 'SubTitle_NotChecked', NULL, 'SubTitle_NotChecked', 'Not checked'),
 (236, 'en-GB', '0.0', 'Text', 'VehicleChecksMenuItem', 'SubTitle_NotRequired', NULL, 'SubTitle_NotRequired', 'Not required'),
 (237, 'en-GB', '0.0', 'Text', 'VehicleChecksMenuItem', 'SubTitle_Today', NULL, 'SubTitle_Today', 'Today'),
 (238, 'en-GB', '0.0', 'Text', 'VehicleChecksMenuItem', 'SubTitle_VehicleChecked', NULL, 'SubTitle_VehicleChecked', 'Checked {0}'),
 (239, 'en-GB', '0.0', 'Text', 'VehicleChecksMenuItem', 'Title', NULL, 'Title', 'Vehicle Checks'),
 (240, 'en-GB', '0.0', 'Text', 'VehicleDefectsMenuItem', 'SubTitle', NULL, 'SubTitle', 'Vehicle {0}'),
 (241, 'en-GB', '0.0', 'Text', 'VehicleDefectsMenuItem', 'Title', NULL, 'Title', 'Vehicle Defects');

-- the update status task's message (UpdateStatusTaskProcess, its MessageId UpdateStatus)
INSERT INTO S_Language (AutoID, LanguageID, MinAppVer, ControlType, FormName, ControlName, ControlElement, ElementName, Text) VALUES
 (26000, 'en-GB', '0.0', 'Text', 'UpdateStatus', 'UpdateStatus', NULL, 'UpdateStatus', 'Jobs left paused will be recorded as failed.');
-- texts the screens read with no default or under the name the code reads (item scanning, job menu, titles, job list)
INSERT INTO S_Language (AutoID, LanguageID, MinAppVer, ControlType, FormName, ControlName, ControlElement, ElementName, Text) VALUES
 (23000, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'ItemTypeWarning', NULL, 'ItemTypeWarning', 'The status {0} cannot be used for a {1}.'),
 (23001, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'ChangeStatusWarning', NULL, 'ChangeStatusWarning', 'Change the status of this item from {0} to {1}?'),
 (23002, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'ClearStatusWarning', NULL, 'ClearStatusWarning', 'This item is already {0}. Clear its status?'),
 (23003, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'StatusLimitWarning', NULL, 'StatusLimitWarning', 'This item already has the statuses {0} and {1}.'),
 (23004, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'QtyLimitWarning', NULL, 'QtyLimitWarning', 'The quantity is more than expected for this item.'),
 (23005, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'SoftQtyLimitWarning', NULL, 'SoftQtyLimitWarning', 'The quantity is more than expected for this item.'),
 (23006, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'CmtQtyLimitWarning', NULL, 'CmtQtyLimitWarning', 'The quantity is more than expected for this item. Please enter a comment.'),
 (23007, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'AddQtyWarning', NULL, 'AddQtyWarning', 'The quantity is more than expected for this item. Add it anyway?'),
 (23008, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'MarkItemWarning', NULL, 'MarkItemWarning', 'Mark this item as {0}?'),
 (23009, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'OtherTaskWarning', NULL, 'OtherTaskWarning', 'This item belongs to another task.'),
 (23010, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'OtherTaskWarningQuestion', NULL, 'OtherTaskWarningQuestion', 'This item belongs to another task. Add it to this task?'),
 (23011, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'AddItemQuestion', NULL, 'AddItemQuestion', 'This item is not expected. Add it as an additional item?'),
 (23012, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'NoAdditionalItemsWarning', NULL, 'NoAdditionalItemsWarning', 'This item is not expected here and no additional items can be added.'),
 (23013, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'RestartScanningWarning', NULL, 'RestartScanningWarning', 'Restart scanning? The items entered so far will be cleared.'),
 (23014, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'AbortWarning', NULL, 'AbortWarning', 'Leave this task? The items entered will not be saved.'),
 (23015, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'IncompleteLinesSWarning', NULL, 'IncompleteLinesSWarning', 'Some items have no status yet. Please give every item a status.'),
 (23016, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'IncompleteLinesNMDWarning', NULL, 'IncompleteLinesNMDWarning', 'Some items have not been entered yet. Please enter every item or give it a status.'),
 (23017, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'ShortFallNotAllowed', NULL, 'ShortFallNotAllowed', 'Not all the expected items have been entered, and a shortfall is not allowed.'),
 (23018, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'AdditionalItemDonePrompt', NULL, 'AdditionalItemDonePrompt', 'Have all the additional items been entered?'),
 (23019, 'en-GB', '0.0', 'Text', 'ItemScanningForm', 'ShortFallWarning', NULL, 'ShortFallWarning', 'Not all the expected items have been entered. Continue anyway?'),
 (23020, 'en-GB', '0.0', 'Text', 'GLOBAL', 'SoftKey', NULL, 'menuJobSummary', 'Job Summary'),
 (23021, 'en-GB', '0.0', 'Text', 'GLOBAL', 'SoftKey', NULL, 'menuTaskList', 'Task List'),
 (23022, 'en-GB', '0.0', 'Text', 'GLOBAL', 'SoftKey', NULL, 'menuAdditionalInfo', 'Additional Info'),
 (23023, 'en-GB', '0.0', 'Text', 'GLOBAL', 'SoftKey', NULL, 'menuRejectJob', 'Reject Job'),
 (23024, 'en-GB', '0.0', 'Text', 'GLOBAL', 'SoftKey', NULL, 'menuFailWholeJob', 'Fail Job'),
 (23025, 'en-GB', '0.0', 'Text', 'GLOBAL', 'SoftKey', NULL, 'menuFailWholeTask', 'Fail Task'),
 (23026, 'en-GB', '0.0', 'Text', 'GLOBAL', 'SoftKey', NULL, 'menuUpdateETA', 'Update ETA'),
 (23027, 'en-GB', '0.0', 'Text', 'GLOBAL', 'SoftKey', NULL, 'menuRequestTransfer', 'Request Transfer'),
 (23028, 'en-GB', '0.0', 'Text', 'ItemHandling', 'DELIVERY', NULL, 'ItemHandlingTitle', 'Deliver Items'),
 (23029, 'en-GB', '0.0', 'Text', 'ItemHandling', 'DELIVERY', NULL, 'StatusTitle', 'Select Status'),
 (23030, 'en-GB', '0.0', 'Text', 'ItemHandling', 'DELIVERY', NULL, 'StatusHelpText', 'Select the status to give the items'),
 (23031, 'en-GB', '0.0', 'Text', 'ItemHandling', 'COLLECTION', NULL, 'ItemHandlingTitle', 'Collect Items'),
 (23032, 'en-GB', '0.0', 'Text', 'ItemHandling', 'COLLECTION', NULL, 'StatusTitle', 'Select Status'),
 (23033, 'en-GB', '0.0', 'Text', 'ItemHandling', 'COLLECTION', NULL, 'StatusHelpText', 'Select the status to give the items'),
 (23034, 'en-GB', '0.0', 'Text', 'JobDataFormatProvider', 'JobListFilterNewJobs', NULL, 'JobListFilterNewJobs', 'New'),
 (23035, 'en-GB', '0.0', 'Text', 'JobDataFormatProvider', 'JobListFilterPendingJobs', NULL, 'JobListFilterPendingJobs', 'Pending'),
 (23036, 'en-GB', '0.0', 'Text', 'JobDataFormatProvider', 'JobListFilterCancelledJobs', NULL, 'JobListFilterCancelledJobs', 'Cancelled'),
 (23037, 'en-GB', '0.0', 'Text', 'JobDataFormatProvider', 'JobListFilterLostJobs', NULL, 'JobListFilterLostJobs', 'Lost'),
 (23038, 'en-GB', '0.0', 'Text', 'JobDataFormatProvider', 'JobListFilterDeclinedJobs', NULL, 'JobListFilterDeclinedJobs', 'Declined'),
 (23039, 'en-GB', '0.0', 'Text', 'JobDataFormatProvider', 'JobListFilterAlertJobs', NULL, 'JobListFilterAlertJobs', 'Alert'),
 (23040, 'en-GB', '0.0', 'Text', 'JobDataFormatProvider', 'JobListFilterOverdueJobs', NULL, 'JobListFilterOverdueJobs', 'Overdue'),
 (23041, 'en-GB', '0.0', 'Text', 'JobSummaryForm', 'ETA', NULL, 'ETA', 'ETA'),
 (23042, 'en-GB', '0.0', 'Text', 'JobSummaryForm', 'AdvancedListTotalHeader', NULL, 'AdvancedListTotalHeader', 'Total'),
 (23043, 'en-GB', '0.0', 'Text', 'QuestionnaireForm', 'EndOfQuestionnaire', NULL, 'EndOfQuestionnaire', 'End of questions'),
 (23044, 'en-GB', '0.0', 'Text', 'ChangeDepotMenuItem', 'DepotNotSetText', NULL, 'DepotNotSetText', 'No depot selected'),
 (23045, 'en-GB', '0.0', 'Text', 'StartEndAccident', 'lblCTime', NULL, 'Text', 'Current time:'),
 (23046, 'en-GB', '0.0', 'Text', 'StartEndBreakdown', 'lblCTime', NULL, 'Text', 'Current time:'),
 (23047, 'en-GB', '0.0', 'Text', 'StartEndMaintenance', 'lblCTime', NULL, 'Text', 'Current time:'),
 (23048, 'en-GB', '0.0', 'Text', 'UnloadUndeliveredStartup', 'ScreenTitle', NULL, 'ScreenTitle', 'Unload Undelivered'),
 (23049, 'en-GB', '0.0', 'Text', 'UnloadUndeliveredStartup', 'CategoryTitle', NULL, 'CategoryTitle', 'Select Status'),
 (23050, 'en-GB', '0.0', 'Text', 'UnloadUndeliveredStartup', 'StatusTitle', NULL, 'StatusTitle', 'Select Status'),
 (23051, 'en-GB', '0.0', 'Text', 'HookUpTrailer', 'lblTrailerID', NULL, 'Text', 'Enter Trailer ID:'),
 (23052, 'en-GB', '0.0', 'Text', 'JobStartTaskForm', 'lblConfirm', NULL, 'Text', 'Are you starting this job now?'),
 (23053, 'en-GB', '0.0', 'Text', 'EnterRunIDTaskForm', 'lblEnterNewRunID', NULL, 'Text', 'Enter Run ID:'),
 (23054, 'en-GB', '0.0', 'Text', 'MessagingForm', 'lblTitleLegend', NULL, 'Text', 'Title:'),
 (23055, 'en-GB', '0.0', 'Text', 'MessagingForm', 'lblReceivedLegend', NULL, 'Text', 'Received:'),
 (23056, 'en-GB', '0.0', 'Text', 'MessagingForm', 'lblFromLegend', NULL, 'Text', 'From:'),
 (23057, 'en-GB', '0.0', 'Text', 'NameEntryForm', 'lblName', NULL, 'Text', 'Name:');
-- texts the screens read with no default and no row (vehicle check review, run notes footer, job list soft key, print summary)
INSERT INTO S_Language (AutoID, LanguageID, MinAppVer, ControlType, FormName, ControlName, ControlElement, ElementName, Text) VALUES
 (23500, 'en-GB', '0.0', 'Text', 'QuestionnaireForm', 'RecordedByAt', NULL, 'RecordedByAt', 'Recorded by {0}, {1}'),
 (23501, 'en-GB', '0.0', 'Text', 'AdditionalInformationForm', 'HelpText', NULL, 'HelpText', '/bENT/b exit'),
 (23502, 'en-GB', '0.0', 'Text', 'GLOBAL', 'JobListDefaultHeader', NULL, 'JobListDefaultHeader', 'Job List'),
 (23503, 'en-GB', '0.0', 'Text', 'StandardPrintProcess', 'PrintingSummary', NULL, 'PrintingSummary', 'Receipt');
