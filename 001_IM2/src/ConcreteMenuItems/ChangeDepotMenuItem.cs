/*
 * Change Depot menu entry. On each Activate its subtitle shows the name of the active operating
 * site, read through a site query, or a translated not-set text when no name is found.
 */
using System.Data.SqlServerCe;
using BraneRio;
using Evvinia.CEApp.Menu;
using Evvinia.Resources;

namespace Evvinia.CEApp.ConcreteMenuItems
{
	internal class ChangeDepotMenuItem : MenuItem
	{
		public ChangeDepotMenuItem()
		{
			Title = Translator.Translate("Title", "Change Depot");
			Icon = MenuIcons.ChangeDepot;
		}

		/// <summary>
		/// Evaluates to null when no row matches the configured site id or when the query throws
		/// SqlCeException. Activate then shows the fallback text.
		/// </summary>
		private string CurrentOperatingSiteName
		{
			get
			{
				string currentOperatingSiteName = null;
				try
				{
					var configurationData = Program.BaseConfig;
					var currentOperatingSiteId = configurationData.ActiveSettings.OperatingSite;
					// Query site name matching active operating site id.
					using (var c = new VSitesCollection())
					{
						c.Query
							.Select(c.Query.SiteID, c.Query.SiteName)
							.Where(c.Query.SiteID == currentOperatingSiteId)
							.es.Top = 1;
						c.Query.Load();
						// An empty result leaves the name null instead of indexing past the end.
						if (c.Count > 0)
						{
							currentOperatingSiteName = c[0].SiteName;
						}
					}
				}
				catch (SqlCeException) { }
				return currentOperatingSiteName;
			}
		}

		public override void Activate()
		{
			SubTitle = CurrentOperatingSiteName ?? Translator.Translate("DepotNotSetText", "");
		}
	}
}
