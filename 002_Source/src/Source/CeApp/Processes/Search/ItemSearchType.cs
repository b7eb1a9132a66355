/*
 * Filters the job list to jobs containing a given item. FindJobIds queries task, planned-item and
 * captured-item tables for jobs where the key equals a planned ItemID or SecondaryItemID, or a
 * captured ActualItemID or SecondaryItemID. ApplyCriteria then sets an "in" filter on the job view
 * that holds only those job IDs.
 */
using System;
using System.Collections.Generic;
using BraneRio;
using EntitySpaces.Core;
using Evvinia.CEApp.Language;

namespace Evvinia.CEApp.Processes.Search
{
	class ItemSearchType : SearchTypeBase
	{
		public override string IdentifierType
		{
			get { return "ItemSearch"; }
		}

		void FilterByJobIds(IEnumerable<string> jobIds, esEntityCollectionView<UJobData> jobList)
		{
			// Each ID is put in single quotes, and any quote inside it is doubled, so O'Neil
			// becomes 'O''Neil'.
			List<string> quotedJobIds = new List<string>(jobIds).ConvertAll(delegate(string id)
			{
				return string.Format("'{0}'", id.Replace("'", "''"));
			});
			// The extra empty ID keeps the list from being empty. With no matches the filter reads
			// [InternalJobID] in ('') rather than an empty in ().
			quotedJobIds.Add("''");
			jobList.Filter = string.Format("[{0}] in ({1})", "InternalJobID", String.Join(", ", quotedJobIds.ToArray()));
		}

		/// <summary>
		/// Find the job IDs that are associated with a given item (actual or secondary).
		/// </summary>
		public IEnumerable<string> FindJobIds(string jobSetID, string searchKey)
		{
			MTaskDataQuery t = new MTaskDataQuery("MTD");
			MItemDataQuery i = new MItemDataQuery("MID");
			CItemDataQuery ci = new CItemDataQuery("CID");
			CItemStatusQuantityQuery ciq = new CItemStatusQuantityQuery("CIQ");
			CIndividualItemQuery cii = new CIndividualItemQuery("CII");

			// Planned items are inner-joined and captured records are left-joined, so a planned
			// item with no captured data can still match on its own IDs.
			t.Select(t.InternalJobID)
				.InnerJoin(i).On(i.InternalTaskID == t.InternalTaskID)
				.LeftJoin(ci).On(ci.InternalItemID == i.InternalItemID)
				.LeftJoin(ciq).On(ciq.CapturedItemID == ci.Id)
				.LeftJoin(cii).On(cii.ItemStatusQuantityID == ciq.Id)
				.Where(
					cii.ActualItemID == searchKey || cii.SecondaryItemID == searchKey ||
					 i.ItemID == searchKey || i.SecondaryItemID == searchKey
				);

			// Distinct returns each job only once, even when several of its items match.
			t.es.Distinct = true;
			MTaskDataCollection mtdc = new MTaskDataCollection();
			if (mtdc.Load(t))
			{
				foreach (MTaskData task in mtdc)
				{
					// This is an iterator, so the query runs only when the result is enumerated.
					// Here that happens inside FilterByJobIds, when the List is built.
					yield return task.InternalJobID;
				}
			}
		}

		public override void ApplyCriteria(string criteria, esEntityCollectionView<UJobData> jobList)
		{
			string jobSetId = RunActivity.JobSetStrategy.CurrentInternalJobSetID;
			IEnumerable<string> jobIds = FindJobIds(jobSetId, criteria);
			FilterByJobIds(jobIds, jobList);
		}
	}
}
